/*
 * Holds inspector-serialized inventory and pocket slot arrays, each slot pairing its scene objects
 * with integer state and item values.
 */
using UnityEngine;
using UnityEngine.UI;

public class inven_stats : MonoBehaviour {

    [System.Serializable]
    public class inven
    {
        public GameObject inven_object;
        public GameObject inven_num_object;
        public Text inven_num_text;
        public int stats;
        public int item;
        /// <summary>
        /// Only inventory slots carry an item count.
        /// </summary>
        public int item_num;
    }

    [System.Serializable]
    [SerializeField]
    public class pocket
    {
        public GameObject pocket_object;
        public int stats;
        public int item;
    }

    [SerializeField]
    public inven[] inven_arr;
    public pocket[] pocket_arr;
}
