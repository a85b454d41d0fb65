/*
 * Builds a tree over a Visual Studio code model. A project node holds one node per source file, a
 * file node one per class, and a class node one ClrProcedureDefinition per method; each child map
 * is keyed by display name. Every constructor runs Refresh(true), and only a parentless node
 * starts dirty, so only that node calls LoadChildren there, while other nodes just clear their
 * child maps. Rebuilding a level clones the old map, clears it, and carries each old node's
 * members over to a new node with the same name. IsSupportedSignature checks whether a method has
 * the parameter shape a procedure needs.
 */
using System;
using System.Collections;
using EnvDTE;
using System.Xml;
using IBM.Data.Tools.Utilities.Common;
using IBM.Data.Tools.db2vcmui.nongui;
using System.Reflection;

namespace IBM.Data.Tools.Db2Wizard.clrsp.nongui
{
	/// <summary>
	/// Called from UI code generation subsystem, this class is essentially a "Businees" Objects
	/// of programming types
	/// </summary>
	public class ModelNode
	{
		#region fields
		/// <summary>
		/// Null only for the root; CountDirtySiblings dereferences it without a check.
		/// </summary>
		private ModelNode parent = null;

		private object source=null;
		
		/// <summary>
		/// Children keyed by display name; SortedList.Add throws on a duplicate key, so two
		/// children with matching display names cannot both be added.
		/// </summary>
		private SortedList childMap=null; 
		private SortedList members=null; 

		/// <summary>
		/// Set true only by a LoadChildren override that built at least one child; the constructor
		/// sets it false and the base Refresh never changes it.
		/// </summary>
		private bool loaded=false;

		private bool dirty=false;
		private bool ready;

		private string tagName;

		private  SourceFileInfo sourceFileInfo;
		#endregion

		/// <summary>
		/// Accepts only a static, void, public method with at least four parameters. Example with
		/// six: firstOfLast4 is 2, so indices 2 to 5 must be strings, with 2 and 5 marked ref; the
		/// pair loop runs once with i=1, requiring index 1 to be Int16 and index 0 to pass
		/// DataTypeInfo.a.
		/// </summary>
		public static bool IsSupportedSignature(MethodSource method)
		{	
			if (!method.a().IsShared) return false;
			if (!method.a().Type.TypeKind.Equals(vsCMTypeRef.vsCMTypeRefVoid)) return false;
			if (!method.a().Access.Equals(vsCMAccess.vsCMAccessPublic)) return false;
					
			ModuleInfo module = method.a();
			SortedList paraList = module.b();

			// signature too short to be supported
			if (paraList.Count<4) return false;

			// check the last 4 parameters: all strings,
			// the first and the last of them passed by ref
			int count=0;
			int firstOfLast4=paraList.Count-4;

			for (int i=firstOfLast4;i<paraList.Count;i++) 
			{
				ClassInfo parameter = (ClassInfo) paraList.GetByIndex(i);

				count++;
				// Counts 1 and 4 are the first and last of the trailing four parameters; the two
				// middle ones need only be strings.
				if (count==1 || count==4)
				{
					if (!parameter.l().Equals("ref")) return false;
				}

				if (parameter.h().Equals("System.String")) continue;
				if (parameter.h().Equals("string")) continue;

				return false;
			}

			// the user defined parameters come in pairs:
			// a value followed by its Int16 null indicator
			if (firstOfLast4 % 2 != 0) return false;
			for (int i=1;i<firstOfLast4;i+=2) 
			{
				// An odd number of leading parameters is rejected above, since the loop would never
				// examine the last one: five parameters give firstOfLast4 of 1, so the loop would
				// not run and index 0 would go unchecked.
				ClassInfo indicator = (ClassInfo) paraList.GetByIndex(i);

				// The indicator's type name is accepted as exactly System.Int16, or as int16 in
				// any letter case.
				if (!indicator.h().Equals("System.Int16") && !indicator.h().ToLower().Equals("int16")) return false;

				ClassInfo value = (ClassInfo) paraList.GetByIndex(i-1);
				if (!DataTypeInfo.a(value.h())) return false;
			}	

			return true;
		}

		#region public    property 
		public string GetTagName()
		{
			return tagName;
		}

		public void SetTagName(string value)
		{
			tagName = value;
		}
		#endregion

		#region constructors public property
		public ModelNode(ModelNode parentNode, EnvDTE.FileCodeModel model, object sourceObject)
		{
			// Refresh below makes a virtual call to LoadChildren, which runs the subclass override
			// before the subclass constructor body. For that reason the source, parent, child map
			// and file info are all set before Refresh.
			this.SetSource(sourceObject);
			this.SetParent(parentNode);
			SetReady(true);
			SetChildMap(new SortedList());
			loaded = false;
			sourceFileInfo = new SourceFileInfo(model);

			// A child first shares its parent's members list; a root is marked dirty so that
			// Refresh below loads its children.
			if (this.ParentNode()!=null)
			{
				SetMembers(this.ParentNode().GetMembers());
			} else {
				// this is really a root
				this.SetDirty(true);
			}

			Refresh(true);

			// Members is replaced by this node's own child map, so the list taken from the parent
			// does not outlast the constructor.
			this.SetMembers(this.GetChildMap());
		}			
		#endregion

		public virtual void WriteXml(XmlTextWriter writer, bool A_1)
		{ 
		}

		/// <summary>
		/// Passes false to the two-argument overload, which writes nothing in this base class.
		/// </summary>
		public virtual void WriteXml(XmlTextWriter writer)
		{ 
			WriteXml(writer,false);
		}


		#region parent/child relation property
		public bool IsLoaded()
		{
			return loaded;
		}

		public void SetLoaded(bool value)
		{
			loaded = value;
		}
		
		public SortedList GetMembers()
		{
			return members;
		}

		public void SetMembers(SortedList value)
		{
			members = value;
		}

		public object GetSource()
		{
			return source;
		}

		public void SetSource(object value)
		{
			source = value;
		}


		// V implementation for base class
		public virtual string GetDisplayName()
		{
			return null;
		}
		
		// V implementation for base class
		public virtual SortedList LoadChildren() 
		{
			return GetChildMap();
		}

		public SourceFileInfo GetSourceFileInfo()
		{
			return sourceFileInfo;
		}

		public ModelNode ParentNode()
		{
			return this.parent;
		}

		public void SetParent(ModelNode value)
		{
			this.parent = value;
		}

		public void Refresh(bool reload)
		{
			// With reload false nothing changes. Otherwise a dirty node is rebuilt through
			// LoadChildren, and a clean node just has its children dropped.
			if (!reload) 
			{
				return;
			}
			if(IsDirty()) 
			{			
				SetReady(true);
				this.LoadChildren();
				return;
			}
			GetChildMap().Clear();
		}

		public bool IsReady()
		{
			return ready;
		}

		public void SetReady(bool value)
		{
			ready = value;
		}
		
		public bool IsDirty()
		{
			return dirty;
		}

		public void SetDirty(bool value)
		{
			dirty = value;
		}
		
		/// <summary>
		/// Counts the dirty nodes among the parent's children, including this node if it is in that
		/// map; throws on a root because the parent is null.
		/// </summary>
		public int CountDirtySiblings()
		{
			int k = 0;
			IEnumerator ie = this.ParentNode().GetChildMap().Keys.GetEnumerator();

			while(ie.MoveNext())
			{
				string key = (string) ie.Current;
				ModelNode node = (ModelNode) this.ParentNode().GetChildMap()[key];
				if (!node.IsDirty()) continue;
				k++;
			}

			return k;
		}
		
		public SortedList GetChildMap()
		{
			return childMap;
		}

		public void SetChildMap(SortedList value)
		{
			childMap = value;
		}
		#endregion

	}


	#region RootNode model:  ProjectNode

	/// A root node in the code modeling stage.
	/// It refers to the 'Project' object and
	/// creates a node for each source file in it.

	public class ProjectNode : ModelNode
	{
		public ProjectNode(ModelNode parentNode, EnvDTE.FileCodeModel model, object sourceObject) : base(parentNode, model, sourceObject)
		{
			// Replaces the source with the file's containing project; the base constructor has
			// already loaded the children by this point.
			this.SetSource(model.Parent.ContainingProject);
		}
		
		public override string GetDisplayName()
		{
			return this.GetSourceFileInfo().a().Parent.ContainingProject.FullName;
		}

		public override SortedList LoadChildren()
		{
			// copy, so that access for the old container is avoided

			SortedList sortedChildList =(SortedList )this.GetChildMap().Clone();
			this.GetChildMap().Clear();

			Project p = this.GetSourceFileInfo().a().Parent.ContainingProject;
			IEnumerator pi = p.ProjectItems.GetEnumerator();

			while(pi.MoveNext())
			{
				ProjectItem pmm = (ProjectItem)pi.Current;
				System.Enum pmc;

				// Items for which b returns no file code model are skipped.
				FileCodeModel fcmm = ProjectItemHelper.b(pmm,out pmc);

				if (fcmm == null) continue;
	    
				FileNode ga = new FileNode(this,fcmm,pmm);
				ga.SetDirty(true);
				ga.Refresh(true);
				// Only file nodes that report loaded are kept; the constructor leaves loaded false
				// unless LoadChildren ran for that node.
				if (!ga.IsLoaded()) continue;

				// When this node is ready, a file with the same display name as a previous child
				// takes over that child's members.
				if(this.IsReady())
				{
					// Now the node is ready to be reused
					if(sortedChildList.Contains(ga.GetDisplayName()))
					{
						// if it is part of the previous contents, preserve its members
						FileNode qg1  = (FileNode) sortedChildList[ ga.GetDisplayName() ];
						ga.SetMembers(qg1.GetMembers());
					}
				}
				this.GetChildMap().Add( ga.GetDisplayName() ,ga);
			}
			
			// Loaded records whether at least one file node was kept.
			if (this.GetChildMap().Count == 0)
				{this.SetLoaded(false);}
			else
				{this.SetLoaded(true);}
			
			return GetChildMap();
		}
	}

	#endregion

	#region FileNode Model

	public class FileNode : ModelNode
	{
		public FileNode(ProjectNode parentNode, FileCodeModel model,object sourceObject) : 
			base(parentNode, model, sourceObject)
		{}
		
		public override SortedList LoadChildren()
		{
			// copy, so that access for the old container is avoided

			SortedList l =(SortedList )this.GetChildMap().Clone();
			
			this.GetChildMap().Clear();

			ProjectItem pp = this.GetSourceFileInfo().a().Parent;
			SourceFileInfo ga = SourceFileInfo.a(pp.FileCodeModel);
			
			// The ClassSource entries are keyed by display name, taken from the item's own file
			// code model.
			SortedList assocList = ga.a();

			IEnumerator e= assocList.Keys.GetEnumerator();
			while(e.MoveNext())
			{
				// get the "display name"
				string qlp=(string) e.Current;
				// get the class source from the display name
				ClassSource gv1=  (ClassSource)assocList[qlp];
				ClassNode classNode = new ClassNode(this,pp.FileCodeModel,gv1);
				classNode.SetDirty(true);
				classNode.Refresh(true);

				// Same rules as at the project level: only loaded class nodes are kept, and a
				// class matching a previous node's display name keeps that node's members.
				if (!classNode.IsLoaded()) continue;
				if(this.IsReady())
				{
					if(l.Contains(classNode.GetDisplayName()))
					{
						ClassNode previous  = (ClassNode) l[ classNode.GetDisplayName() ];
						classNode.SetMembers(previous.GetMembers());
					}
				} 
				this.GetChildMap().Add( classNode.GetDisplayName() ,classNode);
			}

			if (this.GetChildMap().Count == 0)
				{this.SetLoaded(false);}
			else
				{this.SetLoaded(true);}
			
			return GetChildMap();
		}
		
		public override string GetDisplayName()
		{
			// The parent's display name, then a dot, then the project item's name, so every file
			// key begins with the project's full name.
			return (this.ParentNode().GetDisplayName() + "." + 
				    this.GetSourceFileInfo().a().Parent.Name);
		}
	}
	#endregion
		
	#region ClassNode Model

	public class ClassNode : ModelNode
	{

		public ClassNode(FileNode parentNode, FileCodeModel model, object sourceObject) : 
			base(parentNode, model, sourceObject)
		{}


		public override SortedList LoadChildren()
		{
			SortedList l =(SortedList )this.GetChildMap().Clone();
			this.GetChildMap().Clear();				

			ClassSource fna = (ClassSource)this.GetSource();
			IEnumerator e = fna.a().Keys.GetEnumerator();
			while (e.MoveNext()) 
			{

				// get the "display name"
				string qlp=(string) e.Current;
				// get the method source from the display name
				MethodSource gv1=  (MethodSource)fna.a()[qlp];

				// Unlike the file and class levels, every method becomes a child, with no loaded
				// check.
				ClrProcedureDefinition ge = new ClrProcedureDefinition(this,fna.a().a(), gv1);
				if (this.IsReady())
				{
					if(l.Contains(ge.GetDisplayName()))
					{
						ClrProcedureDefinition re1  = (ClrProcedureDefinition) l[ ge.GetDisplayName() ];
						ge.SetMembers(re1.GetMembers());
					}
				}
				this.GetChildMap().Add( ge.GetDisplayName() ,ge);
			}

			if (this.GetChildMap().Count == 0)
				{this.SetLoaded(false);}
			else
				{this.SetLoaded(true);}

			return GetChildMap();
		}
		
		public override string GetDisplayName()
		{
			ClassSource fna = (ClassSource)this.GetSource();
			// The class display name comes from the ClassSource's d() and is also this node's key
			// in the file's child map.
			return fna.d();
		}

	}
	#endregion
	
}
