/*
 * A struct of mesh buffers, and a callback that receives it by value.
 */
using UnityEngine;

namespace Spine.Unity {
	/// <summary>Values necessary for procedurally generating a UnityEngine.Mesh.</summary>
	public struct MeshGeneratorBuffers {
		public int vertexCount;
		/// <summary>
		/// The arrays are references, so a copied struct still shares the same buffers, and edits
		/// made through the copy reach them.
		/// </summary>
		public Vector3[] vertexBuffer;
		public Vector2[] uvBuffer;
		public Color32[] colorBuffer;
		public MeshGenerator meshGenerator;
	}

	public delegate void MeshGeneratorDelegate (MeshGeneratorBuffers buffers);
}
