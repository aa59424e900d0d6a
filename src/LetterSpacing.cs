/*
 * UI mesh effect that spreads out the characters of a Text on the same object by shifting each
 * character's quad along x. While playing, spacing ignores the serialized value: it is 14 for
 * Chinese system languages and 0 otherwise. ModifyMesh handles the text line by line, moving the
 * nth character of a line by n times the per-letter offset and then pulling the line back
 * according to its horizontal alignment.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

[AddComponentMenu("UI/Effects/Letter Spacing", 14)]
public class LetterSpacing : BaseMeshEffect {

    [SerializeField]
    private float m_spacing = 0f;

    protected LetterSpacing() { }

    public float spacing {
        get {
            // Reading spacing in play mode overwrites m_spacing, so the inspector value applies
            // only outside play mode.
            if (Application.isPlaying) {
                string systemLanguage = Application.systemLanguage.ToString();
                if (systemLanguage.Equals("Chinese") || systemLanguage.Equals("ChineseSimplified") || systemLanguage.Equals("ChineseTraditional"))
                {
                    m_spacing = 14;
                }
                else
                {
                    m_spacing = 0;
                }
            }
            return m_spacing;
        }
        set {
            // Setting spacing outside play mode is ignored.
            if (!Application.isPlaying) {
                return;
            }
            // Unless equal, the value is replaced by the language rule and the mesh is marked
            // dirty.
            if (m_spacing == value) return;
            m_spacing = value;
            string systemLanguage = Application.systemLanguage.ToString();
            if (systemLanguage.Equals("Chinese") || systemLanguage.Equals("ChineseSimplified") || systemLanguage.Equals("ChineseTraditional"))
            {
                m_spacing = 14;
            }
            else
            {
                m_spacing = 0;
            }
            if (graphic != null)
                graphic.SetVerticesDirty();
            
                
        }
    }

    public override void ModifyMesh(VertexHelper vh) {

        if (!IsActive()) {
            return;
        }

        // The stream holds six vertices, two triangles, per character quad, and the index math
        // below relies on that.
        List<UIVertex> list = new List<UIVertex>();
        vh.GetUIVertexStream(list);
        Text text = GetComponent<Text>();
        if(text == null)
        {
            Debug.LogWarning("LetterSpacing: Missing Text component");
            return;
        }
        string[] strs = text.text.Split('\n');
        Vector3 pos;
        // Spacing is a percentage of font size: at 14 and size 30, each letter sits 4.2 units
        // further than the one before.
        float letterOffset = (spacing * (float)text.fontSize) / 100f;
        float alignmentFactor = 0;
        int charCount = 0;
        TextAnchor alignment = text.alignment;
        switch (alignment)
        {
            case TextAnchor.LowerLeft:
            case TextAnchor.MiddleLeft:
            case TextAnchor.UpperLeft:
                alignmentFactor = 0f;
                break;
            case TextAnchor.LowerCenter:
            case TextAnchor.MiddleCenter:
            case TextAnchor.UpperCenter:
                alignmentFactor = 0.5f;
                break;
            case TextAnchor.LowerRight:
            case TextAnchor.MiddleRight:
            case TextAnchor.UpperRight:
                alignmentFactor = 1f;
                break;
        }

        for (int j = 0; j < strs.Length; j++)
        {
            string str = strs[j];
            // Centered lines shift back by half the added width, so a 5-character line at 4.2
            // moves 8.4 left; right-aligned lines shift back by all of it.
            float alignmentOffset = ((float)(str.Length - 1) * letterOffset) * alignmentFactor;
            for (int i = 0; i < str.Length; i++)
            {
                int index = (charCount * 6);
                int nextIndex = (charCount * 6) + 1;
                int next2Index = (charCount * 6) + 2;
                int next3Index = (charCount * 6) + 3;
                int next4Index = (charCount * 6) + 4;
                int next5Index = (charCount * 6) + 5;
                // Returning here leaves the mesh unchanged, since vh is rewritten only at the end.
                if (next3Index > list.Count - 1)
                {
                    return;
                }

                UIVertex tempVertex1 = list[index];
                UIVertex tempVertex2 = list[nextIndex];
                UIVertex tempVertex3 = list[next2Index];
                UIVertex tempVertex4 = list[next3Index];
                UIVertex tempVertex5 = list[next4Index];
                UIVertex tempVertex6 = list[next5Index];
                pos = Vector3.right * ((letterOffset * (float)i) - alignmentOffset);
                tempVertex1.position += pos;
                tempVertex2.position += pos;
                tempVertex3.position += pos;
                tempVertex4.position += pos;
                tempVertex5.position += pos;
                tempVertex6.position += pos;
                list[index] = tempVertex1;
                list[nextIndex] = tempVertex2;
                list[next2Index] = tempVertex3;
                list[next3Index] = tempVertex4;
                list[next4Index] = tempVertex5;
                list[next5Index] = tempVertex6;
                charCount++;

            }
            // Counts the newline as one quad so the next line indexes the right vertices.
            charCount++;
        }

        vh.Clear();
        vh.AddUIVertexTriangleStream(list);
        list.Clear();
    }
}
