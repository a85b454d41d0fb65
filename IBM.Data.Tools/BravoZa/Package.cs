/*
 * Declares an internal class Package whose only member is an empty constructor.
 */
namespace BravoZa
{
	class Package
	{
		public Package()
		{
		}
	}
}
