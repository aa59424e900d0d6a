/*
 * Keeps one shared Font reachable through a static Instance, which Awake sets even in the editor.
 */
using UnityEngine;
using UnityEngine.UI;
[ExecuteInEditMode]
public class ROTextHelper : MonoBehaviour
{
    public static ROTextHelper Instance;
    public Font font;
    void Awake()
    {
        Instance = this;
    }
}
