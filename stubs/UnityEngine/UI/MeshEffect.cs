// Stand-in for Unity's UI mesh modifier types (BaseMeshEffect, VertexHelper, UIVertex): a vertex list that effects edit.
using System.Collections.Generic;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public struct UIVertex
    {
        public Vector3 position;
    }

    public class VertexHelper
    {
        readonly List<UIVertex> m_Verts = new List<UIVertex>(); // one vertex per triangle corner

        public void Clear() { m_Verts.Clear(); }

        public void GetUIVertexStream(List<UIVertex> stream)
        {
            stream.Clear();
            stream.AddRange(m_Verts);
        }

        public void AddUIVertexTriangleStream(List<UIVertex> verts) { m_Verts.AddRange(verts); }
    }

    public abstract class BaseMeshEffect : UIBehaviour
    {
        public Graphic graphic { get { return GetComponent<Graphic>(); } }
        public abstract void ModifyMesh(VertexHelper vh);
    }
}
