/*
 * The game's expansion is the base expansion itself, and BaseExpansion returns this same object.
 */
using System;
using ProtoBuf;
using Belsavel.CellBoard;

namespace Belsavel.Game
{
	[Serializable]
	[ProtoContract]
	public class AppExpansionMessage : ExpansionMessage, IExpansionMessage
	{
		public ExpansionMessage BaseExpansion { get { return this; } }
	}
}
