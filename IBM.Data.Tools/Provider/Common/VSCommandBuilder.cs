/*
 * Wraps a DbCommandBuilder and produces insert, update and delete commands from it, each returned
 * inside a VSCommand. Every generate method first checks that the builder's data adapter has a
 * select command with non-empty text and a connection, because the builder derives the modifying
 * statements from that select. A failed check raises VSDataAdapterException and is not wrapped,
 * since it is thrown outside the try block. Any exception from the underlying builder is wrapped
 * in VSCommandBuilderException, and a null command from the builder yields a null VSCommand.
 */
using System;
using System.Data.Common;
using  IBM.Data.Tools.Extension.Common;

namespace IBM.Data.Tools.Provider.Common
{
	//
	// Class VSCommandBuilder
	//
	
	public class VSCommandBuilder
	{
		//
		// Fields
		//

		protected DbCommandBuilder dbCommandBuilder;
		
		//
		// Properties
		//
		
		public System.Data.Common.DbCommandBuilder DbCommandBuilderInst
		{
			get{return this.dbCommandBuilder;}
		
		}
		
		//
		// Constructors
		//

		public VSCommandBuilder(DbCommandBuilder dbCommandBuilder)
		{
			if (dbCommandBuilder == null)
			{
				// A null builder is rejected here, so the generate methods can use it without
				// their own null check. The exception message is the class name, not a parameter
				// name.
				throw new System.ArgumentException("VSCommandBuilder");
			}
			this.dbCommandBuilder = dbCommandBuilder;
		}

		
		//
		// Methods
		//
		public VSCommand GenerateInsertCommand()
		{	
			VSCommand returnCommand = null;
			
			// The conditions are evaluated left to right and short-circuit, so each later test
			// only runs once the objects it dereferences are known to be non-null. The same five
			// checks are repeated in the update and delete methods.
			if (this.DbCommandBuilderInst.DataAdapter == null || 
					this.DbCommandBuilderInst.DataAdapter.SelectCommand == null ||
					this.DbCommandBuilderInst.DataAdapter.SelectCommand.CommandText == null ||
					this.DbCommandBuilderInst.DataAdapter.SelectCommand.CommandText.Length == 0 ||
					this.DbCommandBuilderInst.DataAdapter.SelectCommand.Connection == null)
			{
				throw new VSDataAdapterException("Select command or connection not initialized");
			}
			try
			{
				// Passing true asks the builder to name parameters after columns where it can,
				// rather than using positional placeholders; the update and delete methods do the
				// same.
				DbCommand dbInsertCommand = dbCommandBuilder.GetInsertCommand(true);
				if (dbInsertCommand != null)
				{
					returnCommand =  new VSCommand(dbInsertCommand);
				}
			}
			catch (Exception e)
			{
				// The original exception is kept as the inner exception, so the builder's own
				// error stays available to callers.
				throw new VSCommandBuilderException("Could not generate GenerateInsertCommand", e);
			}
			return returnCommand;
		}

		public VSCommand GenerateUpdateCommand()
		{	
			VSCommand returnCommand = null;
			if (this.DbCommandBuilderInst.DataAdapter == null || 
				this.DbCommandBuilderInst.DataAdapter.SelectCommand == null ||
				this.DbCommandBuilderInst.DataAdapter.SelectCommand.CommandText == null ||
				this.DbCommandBuilderInst.DataAdapter.SelectCommand.CommandText.Length == 0 ||
				this.DbCommandBuilderInst.DataAdapter.SelectCommand.Connection == null)
				{
					throw new VSDataAdapterException("Select command or connection not initialized");
				}
				try
				{
					DbCommand dbUpdateCommand = dbCommandBuilder.GetUpdateCommand(true);
					if (dbUpdateCommand != null)
					{
						returnCommand =  new VSCommand(dbUpdateCommand);
					}
				}
				catch (Exception e)
				{
					throw new VSCommandBuilderException("Could not generate GenerateUpdateCommand", e);
				}
				return returnCommand;
			}
		

		public VSCommand GenerateDeleteCommand()
		{	
			VSCommand returnCommand = null;
			
			if (this.DbCommandBuilderInst.DataAdapter == null || 
					this.DbCommandBuilderInst.DataAdapter.SelectCommand == null ||
					this.DbCommandBuilderInst.DataAdapter.SelectCommand.CommandText == null ||
					this.DbCommandBuilderInst.DataAdapter.SelectCommand.CommandText.Length == 0 ||
					this.DbCommandBuilderInst.DataAdapter.SelectCommand.Connection == null)
			{
				throw new VSDataAdapterException("Select command or connection not initialized");
			}
			try
			{
				DbCommand dbDeleteCommand = dbCommandBuilder.GetDeleteCommand(true);
				if (dbDeleteCommand != null)
				{
					returnCommand =  new VSCommand(dbDeleteCommand);
				}	
			}
			catch (Exception e)
			{
				throw new VSCommandBuilderException("Could not generate GenerateDeleteCommand", e);
			}     
			return returnCommand;
			
		}
		}
}
