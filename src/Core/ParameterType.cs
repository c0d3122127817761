/*
 * Parameter value kinds: integer, float, boolean or trigger.
 */
namespace Belsavel.Core
{
	public enum ParameterType
	{
		Int,
		Float,
		Bool,
		Trigger,				
	}
}
