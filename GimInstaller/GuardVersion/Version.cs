/*
 * Defines two string constants: a dotted version number and a matching version label.
 */
namespace GuardVersion {
	class Version {
		public const string GUARD_VER_TEXT = "10.6.0.148";
		public const string GUARD_OBJECT = "V10.6.0.Latest";
	}
}
