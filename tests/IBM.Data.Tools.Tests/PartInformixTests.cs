// Informix (Provider/Informix, IBM.Data.Informix, Provider/DB2/Informix): the Informix provider's connection
// string builder, as the tools get it from the provider factory registered for IBM.Data.Informix.
using System;
using System.Data.Common;
using IBM.Data.Informix;
using Xunit;

namespace IBM.Data.Tools.Tests
{
	public class PartInformixTests
	{
		/// <summary>
		/// Each test gets a fresh builder from the factory registered under IBM.Data.Informix, so
		/// keywords set in one test do not carry into another.
		/// </summary>
		private static DbConnectionStringBuilder NewBuilder()
		{
			return DbProviderFactories.GetFactory("IBM.Data.Informix").CreateConnectionStringBuilder();
		}

		[Fact]
		public void AliasesAreStoredUnderTheCanonicalKeywords()
		{
			DbConnectionStringBuilder b = NewBuilder();
			// The short aliases uid and pwd are given here, and the assertions below read them
			// back under User ID and Password.
			b.ConnectionString = "Server=127.0.0.1:50000;Database=stores;uid=informix;pwd=secret;Connect Timeout=15";

			IfxConnectionStringBuilder ifx = Assert.IsType<IfxConnectionStringBuilder>(b);
			Assert.Equal("stores", ifx.Database);
			Assert.Equal("informix", b["User ID"]);
			Assert.Equal("secret", b["Password"]);
			// Connect Timeout comes back as the integer 15, not as the text from the connection
			// string.
			Assert.Equal(15, b["Connect Timeout"]);
			// Removing by the alias PWD also drops the Password entry, so its value is gone from
			// the rebuilt connection string.
			Assert.True(b.Remove("PWD"));
			Assert.DoesNotContain("secret", b.ConnectionString);
		}

		[Fact]
		public void AnAlgorithmSetAsAPropertyImpliesServerEncryptUntilItIsRemoved()
		{
			IfxConnectionStringBuilder b = (IfxConnectionStringBuilder)NewBuilder();
			b.ClientEncAlg = "AES";
			Assert.Equal("SERVER_ENCRYPT", b.Authentication);

			// Only SERVER_ENCRYPT goes with an algorithm.
			Assert.Throws<ArgumentException>(() => b.Authentication = "SERVER");

			// Once the algorithm is removed, Authentication reads as an empty string and
			// SERVER_ENCRYPT leaves the connection string.
			b.Remove("ClientEncAlg");
			Assert.Equal("", b.Authentication);
			Assert.DoesNotContain("SERVER_ENCRYPT", b.ConnectionString);
		}

		[Fact]
		public void AnAuthenticationSetBeforeANewConnectionStringNoLongerOutlivesAnAlgorithmsRemoval()
		{
			IfxConnectionStringBuilder b = (IfxConnectionStringBuilder)NewBuilder();
			b.Authentication = "SERVER_ENCRYPT";
			// Assigning ConnectionString replaces the earlier Authentication, so removing the
			// algorithm afterwards leaves Authentication empty.
			b.ConnectionString = "Database=stores";
			b.ClientEncAlg = "AES";

			b.Remove("ClientEncAlg");

			Assert.Equal("", b.Authentication);
		}

		[Fact]
		public void AnAlgorithmGivenByKeywordLeavesItsAuthenticationWhichTakesTheAlgorithmAlongWhenRemoved()
		{
			DbConnectionStringBuilder b = NewBuilder();
			b.ConnectionString = "Database=stores;ClientEncAlg=AES";
			// When the algorithm came by keyword, removing it keeps Authentication at
			// SERVER_ENCRYPT, while removing Authentication clears the algorithm too.
			b.Remove("ClientEncAlg");
			Assert.Equal("SERVER_ENCRYPT", b["Authentication"]);

			b["ClientEncAlg"] = "AES";
			b.Remove("Authentication");
			Assert.Equal("", b["ClientEncAlg"]);

			b["Authentication"] = "SERVER";
			// With Authentication set to SERVER, an algorithm is refused, the same rule the
			// property test checks.
			Assert.Throws<ArgumentException>(() => b["ClientEncAlg"] = "AES");
		}

		[Fact]
		public void NegativePoolSizesAndUnknownKeywordsAreRejected()
		{
			DbConnectionStringBuilder b = NewBuilder();
			Assert.Throws<ArgumentException>(() => b.ConnectionString = "Database=stores;Min Pool Size=-1");
			Assert.Throws<ArgumentException>(() => b["Max Pool Size"] = -5);
			// ThrowsAny rather than Throws, since the unknown keyword may raise a type derived
			// from ArgumentException.
			Assert.ThrowsAny<ArgumentException>(() => b["NoSuchKeyword"] = "x");
		}
	}
}
