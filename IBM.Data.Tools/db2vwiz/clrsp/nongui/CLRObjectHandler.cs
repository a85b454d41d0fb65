/*
 * Builds a selectable tree of project, module, class and method nodes over the Visual Studio code
 * model, and checks method signatures with a static test. Each node's constructor takes its
 * parent's selection and, when selected, calls the overridden RefreshTheChildren, which constructs
 * child nodes that load their own children in turn. Building one selected node therefore loads its
 * whole selected subtree. A refresh rebuilds Children, copies each child's earlier IsSelected from
 * the previous list by ID, and sets IsCLR from whether any child was kept.
 */
using System;
using System.Xml;
using EnvDTE;
using IBM.Data.Tools.db2vcmui;
using IBM.Data.Tools.db2vcmui.nongui;

using System.Collections;

namespace IBM.Data.Tools.db2vwiz.clrsp.nongui
{

	public class CLRObjectHandler
	{
		/// <summary>
		/// Accepts only public static void methods with at least four parameters. The last four
		/// must be strings, with the first and fourth of them passed by ref. Parameters before
		/// those are read in pairs: a value of a type IBMDB2DataType accepts, followed by an Int16.
		/// </summary>
		public static bool IsCLRMethod(IBMVSMethodAnalyzer method)
		{
			if (method.VSMethod.IsShared == false)
				return false;

			if (!(method.VSMethod.Type.TypeKind == vsCMTypeRef.vsCMTypeRefVoid))
					return false;

			if (method.VSMethod.Access != vsCMAccess.vsCMAccessPublic)
					return false;

			IBMVSParamAnalyzer paramAnalyzerObject = method.Parameters;
			SortedList paramList = paramAnalyzerObject.ParameterList;
			if(paramList.Count < 4)
						return false;
			int count = 0;
			// Index where the trailing four begin; with exactly four parameters it is 0 and no
			// pairs are checked.
			int lastParam = paramList.Count - 4;

			for(int i = lastParam; i < paramList.Count; i++)
			{
				IBMVSParamObject param = (IBMVSParamObject)paramList.GetByIndex(i);
				count++;
				if(count == 1 || count == 4)
				{
					if (param.CLRParamMode.Equals("ref") == false)
						return false;
					if ((param.CLRDataTypeName.Equals("System.String") == false)
						&& (param.CLRDataTypeName.Equals("string") == false))
						return false;
				}
				else if(count == 2 || count == 3)
				{
					if ((param.CLRDataTypeName.Equals("System.String") == false)
						&& (param.CLRDataTypeName.Equals("string") == false))
						return false;
				}
			}
			if(lastParam == 0)
			{
				return true;
			}
			// For six parameters lastParam is 2, so the loop runs once with i = 1, checking index
			// 1 as Int16 and index 0 as a valid data type.
			for(int i = 1; i < lastParam; i+= 2)
			{
				IBMVSParamObject param = (IBMVSParamObject)paramList.GetByIndex(i);
						
				// The full name must match exactly, while the short form is compared
				// case-insensitively.
				if(param.CLRDataTypeName.Equals("System.Int16") == false &&
					param.CLRDataTypeName.ToLowerInvariant().Equals("int16") == false)
					return false;
				param = (IBMVSParamObject)paramList.GetByIndex(i-1);
				if (IBMDB2DataType.IsValidCLRDataType(param.CLRDataTypeName) == false)
					return false;
			}
			return true;
		}

		private CLRObjectHandler m_parent;
		private SortedList m_children;
		private SortedList m_clrChildren;
		private bool m_isCLR;
		private bool m_isSelected;
		private bool m_preserveTheIsSelectedFlag;
		private object m_object;
		private string m_connectionXMLString;
		private IBMVSFileCodeModelAnalyzer m_fmAnalyzer;


		//assume fm was ensured of CLR goodness before calling this constructor
		public CLRObjectHandler(CLRObjectHandler parent, FileCodeModel fm, object obj) 
		{
			Object = obj;
			Parent = parent;
			PreserveTheIsSelectedMember = true;
			Children = new SortedList();
			m_isCLR = false;
			m_fmAnalyzer = new IBMVSFileCodeModelAnalyzer(fm);
			// A root node starts selected; any other node copies its parent's flag at
			// construction.
			if (Parent != null)
			{
				IsSelected = Parent.IsSelected;
			}
			else
				IsSelected = true;
			// This virtual call runs the subclass's RefreshTheChildren before the subclass
			// constructor body, so overrides may rely only on fields set above.
			ReSet(true);
			// CLRChildren ends up referring to the same SortedList as Children.
			CLRChildren = Children;
		}

		public string ConnectionXML
		{
			get
			{
				return this.m_connectionXMLString;
			}
			set
			{
				this.m_connectionXMLString = value;
			}
		}


		/// <summary>
		/// The base writes nothing; the one-argument overload forwards here with writeOutConnXML
		/// false.
		/// </summary>
		public virtual void GetXML(XmlTextWriter writer, bool writeOutConnXML)
		{
		}

		public virtual void GetXML(XmlTextWriter writer)
		{
			GetXML(writer, false);
		}

		public bool IsCLR
		{
			get
			{
				return m_isCLR;
			}
			set
			{
				m_isCLR = value;
			}
		}

		public SortedList CLRChildren
		{
			get
			{
				return this.m_clrChildren;
			}
			set
			{
				this.m_clrChildren = value;
			}
		}

		public object Object
		{
			get
			{
				return this.m_object;
			}
			set
			{
				this.m_object = value;
			}
		}

		public virtual string ID
		{
			get
			{
				return null;
			}
		}

		public virtual SortedList RefreshTheChildren()
		{
			return Children;
		}

		public IBMVSFileCodeModelAnalyzer FileCodeModelAnalyzer
		{
			get
			{
				return m_fmAnalyzer;
			}
		}

		public CLRObjectHandler Parent
		{
			get
			{
				return this.m_parent;
			}
			set
			{
				this.m_parent = value;
			}
		}

		//pass true if it is dirty. we can be smart and keep our state if we arent dirty
		public void ReSet(bool isDirty)
		{
			//I am not selected so dont load my children
			if (isDirty == true)
			{
				// A refresh done while not dirty changes nothing, keeping the loaded children and
				// their flags.
				if (IsSelected == false)
				{ 

					Children.Clear();
					return;
				}
				PreserveTheIsSelectedMember = true;
				RefreshTheChildren();
			}
		}

		public bool PreserveTheIsSelectedMember
		{
			get
			{
				return m_preserveTheIsSelectedFlag;
			}
			set
			{
				this.m_preserveTheIsSelectedFlag = value;
			}
		}
		public bool IsSelected
		{
			get
			{
				return m_isSelected;
			}
			set
			{
				this.m_isSelected = value;
			}
		}

		/// <summary>
		/// Counts the selected nodes among this node's siblings, itself included, so it needs a
		/// non-null Parent.
		/// </summary>
		public int NumSelected
		{
			get
			{
				int countnumofsel = 0;
				foreach(string key in Parent.Children.Keys)
				{
					CLRObjectHandler child = (CLRObjectHandler)Parent.Children[key];
					if (child.IsSelected)
						countnumofsel++;

				}
				return countnumofsel;
			}
		}

		public SortedList Children
		{
			get
			{
				return this.m_children;
			}
			set
			{
				this.m_children = value;
			}
		}
   }

	public class CLRProjectHandler : CLRObjectHandler
	{
		public CLRProjectHandler(CLRObjectHandler parent, FileCodeModel fm, object obj) : base(parent, fm, obj)
		{
			// Replaces the obj passed in with the project that contains the file, after the base
			// constructor has already refreshed.
			Object = fm.Parent.ContainingProject;
		}

		public override string ID
		{
			get
			{
				return this.FileCodeModelAnalyzer.VSFileCodeModel.Parent.ContainingProject.FullName;
			}
		}

		public override SortedList RefreshTheChildren()
		{
			// The shallow copy keeps the old child nodes so their selection can be carried over by
			// ID.
			SortedList clrChildren = (SortedList)Children.Clone();
			Children.Clear();

			Project project = this.FileCodeModelAnalyzer.VSFileCodeModel.Parent.ContainingProject;
			Enum dummyCMElement = null;
			foreach (ProjectItem i in project.ProjectItems)
			{
				// Items with no file code model are skipped.
				FileCodeModel fm = IBMVSCodeBridge.GetFileCodeModel(i, out dummyCMElement);
				if (fm == null)
					continue;
				// The module loads its own classes inside its constructor, using the selection it
				// took from this project.
				CLRModuleHandler module = new CLRModuleHandler(this, fm, i);
				if (module.IsCLR == true)
				{
					if (PreserveTheIsSelectedMember == true)
					{
						if (clrChildren.Contains(module.ID) == true)
						{ 
							CLRModuleHandler old = (CLRModuleHandler)clrChildren[module.ID];
							// Restoring the old flag here does not rerun the module's ReSet, so
							// its children reflect the selection it had at construction.
							module.IsSelected = old.IsSelected;
						}
					}
					// SortedList.Add throws if two modules produce the same ID.
					Children.Add(module.ID, module);
				}
			}
			// As with module and class nodes, the project node is marked IsCLR only when some module
			// qualified.
			if (Children.Count == 0)
				IsCLR = false;
			else 
				IsCLR = true;

			return Children;
		}
	}

	public class CLRModuleHandler : CLRObjectHandler
	{
		public CLRModuleHandler(CLRProjectHandler parent, FileCodeModel fm , object obj) : base(parent, fm, obj)
		{}

		public override SortedList RefreshTheChildren()
		{
			SortedList clrChildren = (SortedList)Children.Clone();
			Children.Clear();

			ProjectItem projectItem = FileCodeModelAnalyzer.VSFileCodeModel.Parent;

			// A new analyzer is obtained for the item's FileCodeModel, separate from the one held
			// in m_fmAnalyzer.
			IBMVSFileCodeModelAnalyzer analyzer = IBMVSFileCodeModelAnalyzer.GetFileCodeModelAnalyzerClassInstance(projectItem.FileCodeModel);
			SortedList list = analyzer.LoadTheClasses();
			foreach(string key in list.Keys)
			{
				IBMVSClassAnalyzer classA = (IBMVSClassAnalyzer)list[key];
				CLRClassHandler cls = new CLRClassHandler(this, projectItem.FileCodeModel, classA);
				// Only classes whose own refresh found at least one method are kept.
				if (cls.IsCLR == true)
				{
					if (PreserveTheIsSelectedMember == true)
					{
						if (clrChildren.Contains(cls.ID) == true)
						{
							CLRClassHandler old = (CLRClassHandler)clrChildren[cls.ID];
							cls.IsSelected = old.IsSelected;
						}
					}
					Children.Add(cls.ID, cls);
				}
			}
			if (Children.Count == 0)
				IsCLR = false;
			else 
				IsCLR = true;

			return Children;
		}

		public override string ID
		{
			get
			{
				// For a project at C:\p\a.csproj and an item Foo.cs this gives
				// C:\p\a.csproj.Foo.cs.
				return Parent.ID + "." + FileCodeModelAnalyzer.VSFileCodeModel.Parent.Name;
			}
		}

	}

	public class CLRClassHandler : CLRObjectHandler
	{
		public CLRClassHandler(CLRModuleHandler parent, FileCodeModel fm , object obj) : base(parent, fm, obj)
		{}

		public override SortedList RefreshTheChildren()
		{
			SortedList clrChildren = (SortedList)Children.Clone();
			Children.Clear();

			IBMVSClassAnalyzer classAnalyzer = (IBMVSClassAnalyzer)Object;
			// Every listed method is added; unlike module and project refreshes, no IsCLR test
			// filters them here.
			foreach (string name in classAnalyzer.ListOfAllMethods.Keys)
			{
				IBMVSMethodAnalyzer ibmmethod = (IBMVSMethodAnalyzer)classAnalyzer.ListOfAllMethods[name];
				CLRMethodHandler meth = new CLRMethodHandler(this, classAnalyzer.Parent.VSFileCodeModel, ibmmethod);
				if (PreserveTheIsSelectedMember == true)
				{
					if (clrChildren.Contains(meth.ID) == true)
					{
						CLRMethodHandler old = (CLRMethodHandler)clrChildren[meth.ID];
						meth.IsSelected = old.IsSelected;
					}
				}
				Children.Add(meth.ID, meth);
			}
			if (Children.Count == 0)
				IsCLR = false;
			else 
				IsCLR = true;

			return Children;
		}

		public override string ID
		{
			get
			{
				// Object holds the class analyzer passed in by the module's refresh.
				IBMVSClassAnalyzer cls = (IBMVSClassAnalyzer)Object;
				return cls.ID;
			}
		}
	}

}
