/*
 * One array per mesh vertex attribute, kept in declared order by the sequential layout; with no
 * access modifier the struct is internal to its assembly.
 */
using System.Runtime.InteropServices;
using UnityEngine;

namespace GFramework
{
    [StructLayout(LayoutKind.Sequential)]
    struct VertexData
    {
        public Vector3[] positions;
        public Vector3[] normals;
        public BoneWeight[] boneWeights;
        public Color[] colors;
        public Vector2[] uv;
        public Vector2[] uv1;
        public Vector2[] uv2;
        public Vector4[] tangents;
    }
}
