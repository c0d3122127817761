using UnityEngine;
using Belsavel.Core;

namespace Belsavel.DecorationNodes {
	public class DecorationNodeTypeList : GameContextModel<DecorationNodeTypeListMessage, DecorationNodeTypeList> {
		public DecorationNodeTypeList()
		{

		}
		/// <summary>
		/// Given a nodeType identifier and random seed, returns a node id from the list
		/// </summary>
		public int? GetRandomNodeIdForNodeType(string nodeType, ulong randSeed) 
		{
			if(Data == null || Data.data == null || string.IsNullOrEmpty(nodeType)) 
				return null;
			DecorationNodeTypeMessage msg;
			// A missing key or a zero total weight yields null, which also keeps the division
			// below off a zero divisor.
			if(Data.data.TryGetValue(nodeType, out msg) && msg.TotalWeight > 0) 
			{
				// Reseeding the shared Unity generator makes the pick repeat for the same seed; its
				// state is put back after the roll, so other callers of UnityEngine.Random see no change.
				var randomState = UnityEngine.Random.state;
				UnityEngine.Random.seed = (int)randSeed;
				float rollAmount = UnityEngine.Random.Range(0f, 1f);
				UnityEngine.Random.state = randomState;
				uint weightCount = 0;
				
				for(int i=0;i<msg.DecorationNodeTypeEntries.Count;i++) 
				{
					var entry = msg.DecorationNodeTypeEntries[i];
					// Cumulative pick: weights 1, 3 give a total of 4, so a roll under 0.25 picks
					// the first entry and a roll from 0.25 up to 1 picks the second. Zero-weight
					// entries are never chosen.
					if((float)(entry.weight + weightCount)/msg.TotalWeight > rollAmount) 
					{
						return entry.nodeId;
					}
					weightCount += entry.weight;
				}
				
			}
			// Also reached if the roll is never exceeded, for example a roll of exactly 1.
			return null;
		}
	};


}
