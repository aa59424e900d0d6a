/*
 * Holds the game's tables as public arrays of small serializable record classes, so Unity shows
 * and saves each table in the Inspector on this component. The component has no methods and only
 * carries data. Several records share the item0 and item1 naming (machine_upgrade, machine_ui,
 * machine_group). zombie_group_arr nests one array inside another to form a two-level table.
 */
using UnityEngine;
using UnityEngine.UI;

public class all_stats : MonoBehaviour {


    /// <summary>
    /// Serializable lets Unity serialize this nested class, so object_arr appears and can be filled
    /// in the Inspector. Without the attribute the table would not show there.
    /// </summary>
    [System.Serializable]
    public class object_stats          //物体資料
    {
        public string name;           //名字
        public int grade;             //稀有度
        public float exp;             //价格
        public float max_hp;          //最大耐久度
        public int drop_num;          //掉落的最大值
        public int[] drop_source;     //物体掉落的方块array

    }
    [SerializeField]
    public object_stats[] object_arr;

    [System.Serializable]
    [SerializeField]
    public class source_stats   //方块资料
    {
        public int grade;          //稀有度
        public float weight;       //權重
        public Sprite sprite;
        public Sprite sprite_up;
        public int sell_price;     //价格
    }
    public source_stats[] source_arr;
    [System.Serializable]
    [SerializeField]
    public class item_stats   //道具资料
    {
        public string name;        //名字
        public float weight;       //權重
        public Sprite sprite;
        public int buy_price;        //价格
        public float effect;       //盔甲耐久度
    }
    public item_stats[] item_arr;
    [System.Serializable]
    [SerializeField]
    public class cart_stats   //购物车资料
    {
        public string name;         //名字
        public int open_price;      //价格
        public int gold_price;      //價格
        public int get;      //購物車可拿取價格
        public float weight;        //剩餘時機率增加的權重
        public GameObject get_icon;
    }
    public cart_stats[] cart_arr;
    [System.Serializable]
    [SerializeField]
    public class enermy   //殭屍角色資料
    {
        /// <summary>
        /// Besides numbers, this record holds asset references (enermy_object, enermy_face), so
        /// each entry needs those assigned in the Inspector.
        /// </summary>
        public GameObject enermy_object;    //角色物件
        public int level;                   //角色等級
        public int hp;                      //角色hp
        public float exp;                   //角色價格
        public float atk;                   //角色攻擊力
        public Sprite enermy_face;          //角色頭像
        public float gage_decrement;        //吃壞一次的量表減少的值
    }
    public enermy[] enermy_arr;
    [System.Serializable]
    [SerializeField]
    public class vaccine   //疫苗消耗資料
    {
        public int drug;           //消耗藥品量
        public int gold;           //獲得金幣量
    }
    public vaccine[] vaccine_arr;
    [System.Serializable]
    [SerializeField]
    public class machine_ui   //机台升级ui设定
    {
        /// <summary>
        /// These entries hold references to UnityEngine.UI Text and Image components rather than
        /// values, so each one must be linked to objects in the scene.
        /// </summary>
        public Text level;            //等级
        public Text current_effect;   //当前effect
        public Text next_effect;      //下个等级的effect
        public GameObject item0;      //道具0 
        public Image gage_item0;      //量表0
        public Text text_item0_now;   //当前道具0量
        public GameObject item1;      //道具1
        public Image gage_item1;      //量表1
        public Text text_item1_now;   //当前道具1量
    }
    [System.Serializable]
    [SerializeField]
    public class machine_upgrade   //机台升级资料
    {
        public int item0;          //道具0升级所需量
        public int item0_max;      //道具0的量表最大值
        public int item1;          //道具1升级所需量
        public int item1_max;      //道具1的量表最大值

    }
    public machine_upgrade[] machine_upgrade_arr;
    [System.Serializable]
    [SerializeField]
    public class zombie_stats   //角色图像開啟狀態
    {
        public int open;                    //開啟狀態(1)
        public GameObject image;            //Image
        public GameObject zombie_object;         //殭屍物件
        public string name;                 //名字
        public Text text_name;              //名字Text
        public Sprite sprite;               //Image设定的图
        public GameObject alarm;
    }
    [System.Serializable]
    [SerializeField]
    public class zombie_group   //角色個人
    {
        /// <summary>
        /// The array is wrapped in a serializable class because Unity does not serialize nested
        /// arrays directly, so the wrapper is what lets a two-level table show in the Inspector.
        /// </summary>
        public zombie_stats[] zombie_group_arr;
    }

    /// <summary>
    /// This field has the same name as the array inside zombie_group, so one zombie is reached as
    /// zombie_group_arr[i].zombie_group_arr[j]. For example, group 1, member 2 is
    /// zombie_group_arr[1].zombie_group_arr[2].
    /// </summary>
    public zombie_group[] zombie_group_arr;

    [System.Serializable]
    [SerializeField]
    public class machine_group   //機台組資料
    {
        public string group_name;     //按鈕組名
        /// <summary>
        /// Holds plain integers, so the link between a group and its buttons rests on those numbers
        /// rather than on object references.
        /// </summary>
        public int[] num;       //按鈕序號
        public int item0_now;   //物質0現有量
        public int item1_now;   //物質1現有量
    }
    public machine_group[] machine_arr;                      //開機器

    public machine_ui[] machine_ui_arr;
    public GameObject[] zombie_color_basic;           //等級表

    public GameObject[] zombie_waiting_time;       //殭屍等待時間

    /// <summary>
    /// A plain int table with no fixed length, so its size is whatever the designer enters in the
    /// Inspector.
    /// </summary>
    public int[] cookie_price_arr;         //饅頭售价表

    public GameObject zombie_speedup_btn;          //殭屍吃到來的速度縮減鈕

}
