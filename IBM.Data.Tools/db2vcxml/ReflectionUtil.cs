/*
 * Resolves types and methods named by strings of the form assembly!type!method against assemblies
 * held in UserUIUtil.assemblyList, then wires or invokes the methods it finds. The three lookup
 * methods follow one pattern: split on '!', choose the assembly entry by the first part (or, when
 * that part is empty, by the current UserUIElem value), then ask the assembly for the type and,
 * where needed, the method. The lookup, parse and invoke helpers catch exceptions and report
 * failure as false. addEventHandler does not catch, so errors from delegate creation propagate.
 * The string-based invokeMethodBoolReturn chains a lookup and a call, choosing the typed or
 * untyped lookup from its arguments.
 */
using System;
using System.Windows.Forms;
using System.Reflection;

namespace IBM.Data.Tools.db2vcxml
{
	/// <summary>
	/// Summary description for ReflectionUtil.
	/// </summary>
	public class ReflectionUtil
	{
		public ReflectionUtil()
		{
		}

		/// <summary>
		/// Typed overload: parmTypes picks one method among overloads, where the untyped
		/// GetMethod(name) would throw AmbiguousMatchException and so return false. Example:
		/// "Tools!Ns.Helpers!Check" with { typeof(string) } looks up the entry Tools, the type
		/// Ns.Helpers and the method Check(string).
		/// </summary>
		public static bool GetMethodInfo(string reflection, Type[] parmTypes, out MethodInfo methodInfo)
		{
			bool bResult = false;
			methodInfo = null;

			try
			{
				// With fewer than three parts, the index used for the method name throws, and the
				// catch turns that into false. Parts after the third are ignored.
				string[] aryReflection = reflection.Split((char)'!');
				Assembly assembly = null;
				AssemblyMethodsObject assemblyMethodsObject = null;

				
				if (aryReflection[0] != null && aryReflection[0].Length != 0)
				{
					assemblyMethodsObject = (AssemblyMethodsObject)UserUIUtil.assemblyList[aryReflection[0]];
				}
				else
				{
					// An empty assembly part, as in "!Ns.Helpers!Check", uses the entry keyed by
					// the text of the current UserUIElem value.
					assemblyMethodsObject = (AssemblyMethodsObject)UserUIUtil.assemblyList[UserUIElem.current.ToString()];
				}
				
				if (assemblyMethodsObject != null)
				{
					assembly = assemblyMethodsObject.assembly;
				}

				if (assembly == null)
					return bResult;
				
				Type[] classTypes = assembly.GetTypes();
				// Assembly.GetType returns null for an unknown name. The next call then throws, so
				// an unknown type also ends in false.
				Type classType = assembly.GetType(aryReflection[1]);
				MethodInfo[] classMethods = classType.GetMethods();

				methodInfo = classType.GetMethod(aryReflection[2], parmTypes);
				
				if (methodInfo != null)
				{
                    bResult = true;
				}
			}
			catch(Exception)
			{
				bResult = false;
			}

			return bResult;
			
		} //end GetMethodInfo

		/// <summary>
		/// Untyped overload: matches by name only, so a type with several public overloads of that
		/// name fails the lookup.
		/// </summary>
		public static bool GetMethodInfo(string reflection, out MethodInfo methodInfo)
		{
			bool bResult = false;
			methodInfo = null;

			try
			{
				string[] aryReflection = reflection.Split((char)'!');
				Assembly assembly = null;
				AssemblyMethodsObject assemblyMethodsObject = null;

				
				if (aryReflection[0] != null && aryReflection[0].Length != 0)
                {
					assemblyMethodsObject = (AssemblyMethodsObject)UserUIUtil.assemblyList[aryReflection[0]];
				}
				else
				{
					assemblyMethodsObject = (AssemblyMethodsObject)UserUIUtil.assemblyList[UserUIElem.current.ToString()];
				}
				
				if (assemblyMethodsObject != null)
				{
					assembly = assemblyMethodsObject.assembly;
				}

				if (assembly == null)
					return bResult;
				
				Type[] classTypes = assembly.GetTypes();
				Type classType = assembly.GetType(aryReflection[1]);
				MethodInfo[] classMethods = classType.GetMethods();

				methodInfo = classType.GetMethod(aryReflection[2]);
				
				if (methodInfo != null)
				{
                    bResult = true;
				}
			}
			catch(Exception)
			{
				bResult = false;
			}

			return bResult;
			
		} //end GetMethodInfo

		/// <summary>
		/// Needs only the assembly and type parts, so a two-part string such as "Tools!Ns.Helpers"
		/// is enough.
		/// </summary>
		public static bool GetClassInfo(string reflection, out Type classInfo)
		{
			bool bResult = false;
			classInfo = null;

			try
			{
				string[] aryReflection = reflection.Split((char)'!');
				Assembly assembly = null;
				AssemblyMethodsObject assemblyMethodsObject = null;

				if (aryReflection[0] != null && aryReflection[0].Length != 0)
				{
					assemblyMethodsObject = (AssemblyMethodsObject)UserUIUtil.assemblyList[aryReflection[0]];
				}
				else
				{
					assemblyMethodsObject = (AssemblyMethodsObject)UserUIUtil.assemblyList[UserUIElem.current.ToString()];
				}
				
				if (assemblyMethodsObject != null)
				{
					assembly = assemblyMethodsObject.assembly;
				}


				if (assembly == null)
					return bResult;
				
				Type[] classTypes = assembly.GetTypes();
				classInfo = assembly.GetType(aryReflection[1]);
				
				if (classInfo != null)
				{
					bResult = true;
				}
			}
			catch(Exception)
			{
				bResult = false;
			}

			return bResult;
			
		} //end GetClassInfo

		/// <summary>
		/// Enum.Parse here is case-sensitive and also accepts numeric text. On failure, objectType
		/// stays at NONE and the method returns false.
		/// </summary>
		public static bool getObjectType(string objTypeStr, out ObjectType objectType)
		{
			bool bResult = false;
			objectType = ObjectType.NONE;

			try
			{
				objectType = (ObjectType)Enum.Parse(typeof(ObjectType), objTypeStr);
				bResult = true;
			}
			catch
			{
				bResult = false;
			}

			return bResult;
		}

		/// <summary>
		/// Same pattern for the Windows Forms Shortcut enum, with Shortcut.None as the default.
		/// </summary>
		public static bool getShortcut(string shortcutStr, out Shortcut shortcut)
		{
			bool bResult = false;
			shortcut = Shortcut.None;

			try
			{
				shortcut = (Shortcut)Enum.Parse(typeof(Shortcut), shortcutStr);
				bResult = true;
			}
			catch
			{
				bResult = false;
			}

			return bResult;
		}

		/// <summary>
		/// Binds mi to the menu's Click event without a target object. A method whose signature
		/// does not fit EventHandler makes CreateDelegate throw, and that exception is not caught
		/// here. False is returned only for a null method or menu.
		/// </summary>
		public static bool addEventHandler(MethodInfo mi, ref MenuItem menu)
		{
			bool bResult = false;
			
			if (mi == null || menu == null)
				return bResult;
					
			
		    Delegate del = Delegate.CreateDelegate(typeof(EventHandler), mi);
			Type menuType = menu.GetType();
			EventInfo eventInfo = menuType.GetEvent("Click");
			
			eventInfo.AddEventHandler(menu, del);
			bResult = true;
			
			return bResult;
		}

		/// <summary>
		/// The return value says whether the call completed, and the method's own bool result goes
		/// to bResult. A null mi, an exception from the target, or a return value that is not a
		/// bool all give false, with bResult left false.
		/// </summary>
		public static bool invokeMethodBoolReturn(MethodInfo mi, Object instance, Object[] parms, out bool bResult )
		{
			bool invoked = false;
			bResult = false;
            try
			{
				if (mi != null)
				{
					bResult = (bool)mi.Invoke(instance, parms);
					invoked = true;
				}
			}
			catch
			{
				invoked = false;
			}

			return invoked;
					
		}


		/// <summary>
		/// Unlike the overload above, this returns the method's result itself, so a false result
		/// and a failed lookup or call look the same to the caller. Invoke gets no instance, so the
		/// target is called as a static method.
		/// </summary>
		public static bool invokeMethodBoolReturn(string reflectionMethodStr, Object[] parms)
		{
			bool bResult = false;

			try
			{
				

				if (!StringUtil.bIsStringValid(reflectionMethodStr))
					return bResult;
						
				MethodInfo mi = null;

				Type[] paramTypes = new Type[parms == null ? 0 : parms.Length];
				
				if (parms != null && parms.Length > 0)
				{
					int iCount = 0;
					
					foreach (object obj in parms)
					{
						// A null argument makes GetType throw, and the catch turns that into
						// false.
						paramTypes[iCount] = obj.GetType();
						iCount++;
					}

					// With arguments, the lookup uses their runtime types. With null or empty
					// parms, the untyped lookup runs and Invoke receives parms as given.
					if (!ReflectionUtil.GetMethodInfo(reflectionMethodStr,paramTypes, out mi)
						|| mi == null)
						return bResult;

				}
				else if (!ReflectionUtil.GetMethodInfo(reflectionMethodStr, out mi) 
						|| mi == null)
					return bResult;

				bResult = (bool)mi.Invoke(null, parms);
					
			}
			catch
			{
				bResult = false;
			}

			return bResult;
					
		}


	}
}
