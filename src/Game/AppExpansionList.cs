/*
 * Specializes the generic CellBoard expansion list for AppExpansionMessage entries, adding
 * nothing.
 */
using UnityEngine;
using Belsavel.Core;
using ProtoBuf;

namespace Belsavel.Game
{
    public class AppExpansionList : CellBoard.ExpansionList<AppExpansionMessage, AppExpansionList>
    {
    }
}
