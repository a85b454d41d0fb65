/*
 * Lists data-access command kinds; NONE is zero, the enum's default value.
 */
namespace LandaNex
{
	public enum DACommandTypes
	{
		NONE,
		INSERT,
		UPDATE,
		DELETE,
		SELECT
	}	
}
