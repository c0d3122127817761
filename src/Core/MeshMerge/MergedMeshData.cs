/*
 * Records where one mesh's vertices sit inside a merged mesh: group key, set index, vertex offset
 * and count; only the offset may change afterwards, via UpdateVertexOffset.
 */
namespace Belsavel.Core.MeshMerge
{
	public class MergedMeshData
	{
		public MergedMeshData(string mergeGroupKey, int mergeSetIndex, int vertexOffset, int vertexCount)
		{
			MergeGroupKey = mergeGroupKey;
			MergeSetIndex = mergeSetIndex;
			VertexOffset = vertexOffset;
			VertexCount = vertexCount;
		}

		public string MergeGroupKey { get; private set; }

		public int MergeSetIndex { get; private set; }

		public int VertexOffset { get; private set; }

		public int VertexCount { get; private set; }

		public void UpdateVertexOffset(int vertexOffset)
		{
			VertexOffset = vertexOffset;
		}
	}
}
