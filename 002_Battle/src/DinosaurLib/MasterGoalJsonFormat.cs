/*
 * Goal JSON format type; it declares no members of its own.
 */
namespace DinosaurLib
{
	public class MasterGoalJsonFormat
	{
	}
}
