// Part 024: the data adapter manager the Data Adapter wizard hands its adapters to; the commands
// bound to an adapter are disposed with it.
using IBM.Data.DB2;
using IBM.Data.Tools.db2vcmui.nongui;
using Xunit;

namespace IBM.Data.Tools.Tests
{
	public class Part024Tests
	{
		[Fact]
		public void DisposingAManagedAdapterDisposesItsCommandsAndForgetsIt()
		{
			DB2Command select = new DB2Command("SELECT 1 FROM SYSIBM.SYSDUMMY1");
			DB2Command insert = new DB2Command("INSERT INTO T VALUES (1)");
			DB2DataAdapter da = new DB2DataAdapter(select);
			da.InsertCommand = insert;
			int disposed = 0;
			select.Disposed += delegate { disposed++; };
			insert.Disposed += delegate { disposed++; };

			IBMDB2DataAdapterManager.Manage(da);
			Assert.NotNull(IBMDB2DataAdapterManager.GetTheDAResourceManager(da));
			da.Dispose();

			Assert.Equal(2, disposed);
			Assert.Null(IBMDB2DataAdapterManager.GetTheDAResourceManager(da));
		}

		[Fact]
		public void ACommandSwappedInAndRegisteredIsTheOneDisposed()
		{
			DB2Command first = new DB2Command("SELECT 1 FROM SYSIBM.SYSDUMMY1");
			DB2Command second = new DB2Command("SELECT 2 FROM SYSIBM.SYSDUMMY1");
			DB2DataAdapter da = new DB2DataAdapter(first);
			bool firstDisposed = false, secondDisposed = false;
			first.Disposed += delegate { firstDisposed = true; };
			second.Disposed += delegate { secondDisposed = true; };

			IBMDB2DataAdapterManager.CommandManager(da);
			da.SelectCommand = second;
			IBMDB2DataAdapterManager.CommandManager(da);
			da.Dispose();

			Assert.False(firstDisposed);
			Assert.True(secondDisposed);
		}
	}
}
