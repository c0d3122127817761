using System;
using UnityEngine;

namespace Belsavel.Core
{
	/// <summary>
	/// The inspector shows the field read-only while the game plays; it changes nothing at run time.
	/// </summary>
	[AttributeUsage(AttributeTargets.Field)]
	public class DisableInspectorOnPlayAttribute : PropertyAttribute
	{
	}
}
