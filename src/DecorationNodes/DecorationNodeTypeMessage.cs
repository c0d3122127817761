/*
 * Holds the weighted entries of one node type and sums their weights on first use, caching the
 * total for later random picks.
 */
using System;
using Belsavel.Core.Protobuf;
using ProtoBuf;
using System.Collections.Generic;

namespace Belsavel.DecorationNodes
{
	[Serializable]
	[ProtoContract]
	public class DecorationNodeTypeMessage : ProtobufMessage
	{
		[ProtoMember(1, Name = "decorationNodeTypeEntries")] private List<DecorationNodeTypeEntryMessage> _decorationNodeTypeEntries;
		public List<DecorationNodeTypeEntryMessage> DecorationNodeTypeEntries
		{
			get
			{
				// Creating the list on first read means callers never get null, even when the
				// message had no entries.
				if(_decorationNodeTypeEntries == null) 
				{
					_decorationNodeTypeEntries = new List<DecorationNodeTypeEntryMessage>();
				}
				return _decorationNodeTypeEntries;
			}
		}
		
		/// <summary>
		/// Cached sum of all entry weights. It is filled on the first read and never reset, so
		/// entries added after that read are not counted.
		/// </summary>
		private uint? _totalWeight;
		public uint TotalWeight
		{
			get
			{
				if(_totalWeight == null) 
				{
					_totalWeight = 0;
					for(int i=0; i < DecorationNodeTypeEntries.Count; i++) 
					{
						_totalWeight += DecorationNodeTypeEntries[i].weight;
					}
				}
				return _totalWeight.Value;
			}
		}
	}
	
}
