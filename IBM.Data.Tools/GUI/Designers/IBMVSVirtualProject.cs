/*
 * Presents a set of open designers to Visual Studio as a flat hierarchy: one root item with each
 * designer as a child that has no children of its own. AddDesigner gives each designer a numeric
 * item id. It subscribes to the designer's close event so that RemoveDesigner drops the designer
 * again when it closes. The shell then walks the items through GetProperty, using FirstChild and
 * then repeated NextSibling calls. Those calls share one dictionary enumerator, which SeekToItem
 * rebuilds whenever the dictionary has changed since the enumerator was created. Name lookups go
 * through each designer's Moniker, and dirty checks and saves are passed to the document data
 * object the shell hands in.
 */
using System;
using System.Collections.Generic;
using Microsoft.VisualStudio;
using Microsoft.VisualStudio.Shell.Interop;
using Microsoft.VisualStudio.OLE.Interop;
using System.Runtime.InteropServices;
using IBM.Data.Tools.Utilities.Common;

namespace IBM.Data.Tools.GUI.Designers
{
	[
	Guid("9213cda0-93c1-4395-95d6-868c74a4a5e1"),
	ComVisible(false),
	]
	internal class IBMVSVirtualProject : IVsUIHierarchy, IVsProject, IVsPersistHierarchyItem
	{
		/// <summary>
		/// Maps item id to designer. Any id with no entry here, including the root, is treated as
		/// unknown by the lookups below.
		/// </summary>
		Dictionary<uint, IBMVSDesigner>		m_designers = new Dictionary<uint, IBMVSDesigner>();
		/// <summary>
		/// Next id to issue. It starts at 1 and only counts up, so an id is never reused after its
		/// designer is removed.
		/// </summary>
		uint								m_nextItemID = 1;
        /// <summary>
        /// Caption shown for the root item, loaded once when the object is built.
        /// </summary>
        string                              m_caption = CNLS.loadString("RENBEVIO_VIRTUAL_PROJECT_CAPTION");
        /// <summary>
        /// Shared cursor for the FirstChild/NextSibling walk. It holds its place between
        /// GetProperty calls so that each NextSibling can continue from the previous item without a
        /// rescan.
        /// </summary>
        Dictionary<uint, IBMVSDesigner>.Enumerator
											m_designers_position;
        /// <summary>
        /// Bumped on every add and remove. Moving a dictionary enumerator after the dictionary has
        /// changed throws, so this count is how a stale cursor is detected.
        /// </summary>
        uint                                m_designers_version;
        /// <summary>
        /// Value of m_designers_version when m_designers_position was created. SeekToItem rebuilds
        /// the cursor when the two differ.
        /// </summary>
        uint                                m_designers_position_version;

        public IBMVSVirtualProject()
        { }

		/// <summary>
		/// Registering the same designer twice returns its existing id with S_OK rather than adding
		/// a second entry. UInt32.MaxValue is used here only as a "not found yet" marker.
		/// </summary>
		public int AddDesigner(IBMVSDesigner designer, out uint itemid)
		{
			int			rc = VSConstants.S_OK;
			itemid = UInt32.MaxValue;

			lock(this)
			{
				foreach(KeyValuePair<uint, IBMVSDesigner> entry in m_designers)
				{
					if (entry.Value == designer)
					{
						itemid = entry.Key;
						rc = VSConstants.S_OK;
						break;
					}
				}

				if (itemid == UInt32.MaxValue)
				{
					itemid = m_nextItemID++;
					m_designers.Add(itemid, designer);
					m_designers_version++;
                    // The handler is attached only for a newly added designer, so a repeat call
                    // does not subscribe it twice.
                    designer.OnCloseHandler += designer_OnCloseHandler;
				}
			}
			return rc;
		}

        void designer_OnCloseHandler(object sender, IBMVSDesignerCloseEventArgs args)
        {
            // Closing a designer removes it from the hierarchy, so its id no longer resolves
            // anywhere in this class.
            RemoveDesigner(args.DesignerInstance);
        }

		/// <summary>
		/// Returns S_FALSE when the designer is not registered. The break right after Remove is
		/// needed because continuing the foreach over a modified dictionary would throw.
		/// </summary>
		public int RemoveDesigner(IBMVSDesigner designer)
		{
			int			rc = VSConstants.S_FALSE;

			lock(this)
			{
				foreach(KeyValuePair<uint, IBMVSDesigner> entry in m_designers)
				{
					if (entry.Value == designer)
					{
						m_designers.Remove(entry.Key);
						m_designers_version++;
						rc = VSConstants.S_OK;
						break;
					}
				}
			}
			return rc;
		}

		public int AddItem(uint itemidLoc,
			VSADDITEMOPERATION dwAddItemOperation, 
			string pszItemName, 
			uint cFilesToOpen, 
			string[] rgpszFilesToOpen, 
			IntPtr hwndDlgOwner, 
			VSADDRESULT[] pResult)
		{
			return VSConstants.E_NOTIMPL;
		}

		public int GenerateUniqueItemName(
			uint itemidLoc, 
			string pszExt, 
			string pszSuggestedRoot, 
			out string pbstrItemName)
		{
			int				rc = VSConstants.E_NOTIMPL;
						
			pbstrItemName = null;
			return rc;
		}

		/// <summary>
		/// Reports success with no service provider for every item.
		/// </summary>
		public int GetItemContext(uint itemid, out Microsoft.VisualStudio.OLE.Interop.IServiceProvider ppSP)
		{
			ppSP = null;
			return VSConstants.S_OK;
		}

		/// <summary>
		/// Root and unknown ids both give E_FAIL with a null moniker. A registered item's document
		/// moniker is the designer's Moniker, the same string that ParseCanonicalName matches.
		/// </summary>
		public int GetMkDocument(uint itemid, out string pbstrMkDocument)
		{
			int				rc = VSConstants.S_OK;
			
			pbstrMkDocument = null;
			if (itemid == VSConstants.VSITEMID_ROOT)
			{
				// Got this because of ...
				//	http://msdn.microsoft.com/library/en-us/vsintro8/html/vxprtitembyitem.asp
				//	http://msdn.microsoft.com/library/en-us/vsintro8/html/vxconhandlingrootnodesingeneralpurposeproject.asp
				rc = VSConstants.E_FAIL;
			}
			else
			{
				lock(this)
				{
					IBMVSDesigner		designer = null;

					if (m_designers.TryGetValue(itemid, out designer))
					{
						pbstrMkDocument = designer.Moniker;
					}
					else
					{
						rc = VSConstants.E_FAIL;
					}
				}
			}
			return rc;
		}

		/// <summary>
		/// The answer rests entirely on ParseCanonicalName: a moniker that matches a designer is
		/// reported as found with intrinsic priority. The caller must pass a pdwPriority array with
		/// at least one element, because element 0 is always written.
		/// </summary>
		public int IsDocumentInProject(
			string pszMkDocument, 
			out int pfFound, 
			VSDOCUMENTPRIORITY[] pdwPriority, 
			out uint pitemid)
		{
			int			rc = VSConstants.S_OK;

			try
			{
				uint	itemid = VSConstants.VSITEMID_NIL;	

				int		parseRc = ParseCanonicalName(pszMkDocument, out itemid);
	
				if (ErrorHandler.Succeeded(parseRc))
				{
					pitemid = itemid;
					pfFound = 1;
					pdwPriority[0] = VSDOCUMENTPRIORITY.DP_Intrinsic;
				}
				else
				{
					pitemid = VSConstants.VSITEMID_NIL;
					pfFound = 0;
					pdwPriority[0] = VSDOCUMENTPRIORITY.DP_Unsupported;
				}
			}
			catch (System.Exception)
			{
				throw;
			}
			return rc;
		}

		/// <summary>
		/// Ids with no designer return E_NOTIMPL. For a known item the editor factory opens the
		/// designer first, and only then is its WindowFrame read to be returned.
		/// </summary>
		public int OpenItem(uint itemid, 
			ref Guid rguidLogicalView, 
			IntPtr punkDocDataExisting, 
			out IVsWindowFrame ppWindowFrame)
		{
			int				rc = VSConstants.S_OK;

			if (!m_designers.ContainsKey(itemid))
			{
				ppWindowFrame = null;
				rc = VSConstants.E_NOTIMPL;
			}
			else
			{
				IBMVSDesigner		designer = m_designers[itemid];

				IBMDesFMPkg.Instance.m_editorFactory.OpenTheDesigner(designer);
				ppWindowFrame = designer.WindowFrame;
				rc = VSConstants.S_OK;
			}
			return rc;
		}

		#region IVsHierarchy interfaces
		public int AdviseHierarchyEvents(IVsHierarchyEvents pEventSink, out uint pdwCookie)
		{
			pdwCookie = 0;
			return VSConstants.E_NOTIMPL;
		}

		public int Close()
		{
			return VSConstants.S_OK;
		}

		/// <summary>
		/// Returns the designer's Moniker as the canonical name, so names round-trip through
		/// ParseCanonicalName. Ids with no designer give E_FAIL.
		/// </summary>
		public int GetCanonicalName(uint itemid, out string pbstrName)
		{
			int				rc = VSConstants.S_OK;
			IBMVSDesigner	designer = null;

			if (!m_designers.TryGetValue(itemid, out designer))
			{
				pbstrName = null;
				rc = VSConstants.E_FAIL;
			}
			else
			{
				pbstrName = designer.Moniker;
			}
			return rc;
		}

		/// <summary>
		/// Only the preferred language service property is answered, with a fixed GUID for every
		/// item id. All other properties report DISP_E_MEMBERNOTFOUND.
		/// </summary>
		public int GetGuidProperty(uint itemid, int propid, out Guid pguid)
		{
			int			rc = VSConstants.S_OK;

			switch(propid)
			{
			case (int)__VSHPROPID.VSHPROPID_PreferredLanguageSID:
                pguid = new Guid(@"{364eadf5-ae8a-428d-bce6-9e99bcde00e1}");
                rc = VSConstants.S_OK;
				break;
			default:
				pguid = Guid.Empty;
				rc = VSConstants.DISP_E_MEMBERNOTFOUND;
				break;
			}
			return rc;
		}

		/// <summary>
		/// Always fails, since no item has a nested hierarchy.
		/// </summary>
		public int GetNestedHierarchy(uint itemid, ref Guid iidHierarchyNested, out IntPtr ppHierarchyNested, out uint pitemidNested)
		{
			ppHierarchyNested = IntPtr.Zero;
			pitemidNested = 0;
			return VSConstants.E_FAIL;
		}

		/// <summary>
		/// Answers the shell's property queries. The root and every child are reported as not
		/// expandable, and only captions are shown.
		/// </summary>
		public int GetProperty(uint itemId, int propId, out object propVal)
		{
			int			rc = VSConstants.S_OK;

			try
			{
				switch(propId)
				{
				case (int)__VSHPROPID.VSHPROPID_IconImgList:
					propVal = null;
					rc = VSConstants.DISP_E_MEMBERNOTFOUND;
					break;
				case (int)__VSHPROPID.VSHPROPID_IconIndex:
					propVal = null;
					rc = VSConstants.DISP_E_MEMBERNOTFOUND;
					break;
				case (int)__VSHPROPID.VSHPROPID_Caption:
					if (itemId == VSConstants.VSITEMID_ROOT)
					{
						propVal = m_caption;
						rc = VSConstants.S_OK;
					}
					else
					{
						IBMVSDesigner	designer;
						if (m_designers.TryGetValue(itemId, out designer))
						{
							// A child's caption comes from its designer's window frame, so it
							// follows whatever the editor shows.
							rc = m_designers[itemId].WindowFrame.GetProperty((int)__VSFPROPID.VSFPROPID_EditorCaption, out propVal);
						}
						else
						{
							propVal = null;
							rc = VSConstants.E_FAIL;
						}
					}
					break;
				case (int)__VSHPROPID.VSHPROPID_Expandable:
					propVal = false;
					rc = VSConstants.S_OK;
					break;
				// Asking the root for FirstChild resets the shared cursor and stamps it with the
				// current version. For example, with ids 1 and 3 registered this returns the first
				// key the enumerator yields, which is then used for the NextSibling calls that
				// follow.
				case (int)__VSHPROPID.VSHPROPID_FirstChild:
					if (itemId == VSConstants.VSITEMID_ROOT)
					{
						m_designers_position = m_designers.GetEnumerator();
						m_designers_position_version = m_designers_version;
						if (m_designers_position.MoveNext())
						{
							propVal = m_designers_position.Current.Key;
						}
						else
						{
							propVal = VSConstants.VSITEMID_NIL;
						}
					}
					else
					{
						propVal = VSConstants.VSITEMID_NIL;
					}
					rc = VSConstants.S_OK;
					break;
				// Asking any other item for FirstChild gives VSITEMID_NIL, so children are never
				// nested. For NextSibling, SeekToItem first puts the cursor on itemId, then one
				// MoveNext yields the next key. Past the last item, or for an unknown id, the
				// answer is VSITEMID_NIL.
				case (int)__VSHPROPID.VSHPROPID_NextSibling:
					if (m_designers.ContainsKey(itemId) && SeekToItem(itemId))
					{
						if (m_designers_position.MoveNext())
						{
							propVal = m_designers_position.Current.Key;
						}
						else
						{
							propVal = VSConstants.VSITEMID_NIL;
						}
					}
					else
					{
						propVal = VSConstants.VSITEMID_NIL;
					}
					rc = VSConstants.S_OK;
					break;
				// Every registered item has the root of this same hierarchy as its parent, which
				// is what this case and the next two report.
				case (int)__VSHPROPID.VSHPROPID_Parent:
					if (m_designers.ContainsKey(itemId))
					{
						propVal = VSConstants.VSITEMID_ROOT;
					}
					else
					{
						propVal = VSConstants.VSITEMID_NIL;
					}
					rc = VSConstants.S_OK;
					break;
				case (int)__VSHPROPID.VSHPROPID_ParentHierarchyItemid:
					if (m_designers.ContainsKey(itemId))
					{
						propVal = VSConstants.VSITEMID_ROOT;
					}
					else
					{
						propVal = VSConstants.VSITEMID_NIL;
					}
					rc = VSConstants.S_OK;
					break;
				case (int)__VSHPROPID.VSHPROPID_ParentHierarchy:
					if (m_designers.ContainsKey(itemId))
					{
						propVal = this;
					}
					else
					{
						propVal = null;
					}
					rc = VSConstants.S_OK;
					break;
				case (int)__VSHPROPID.VSHPROPID_BrowseObject:
					propVal = null;
					rc = VSConstants.E_NOINTERFACE;
					break;
				case (int)__VSHPROPID.VSHPROPID_ShowOnlyItemCaption:
					propVal = true;
					rc = VSConstants.S_OK;
					break;
				case (int)__VSHPROPID.VSHPROPID_HasEnumerationSideEffects:
					propVal = false;
					rc = VSConstants.S_OK;
					break;
				default:
					propVal = 0;
					rc = VSConstants.DISP_E_MEMBERNOTFOUND;
					break;
				}
			}
			catch (System.Exception)
			{
				throw;
			}
			return rc;
		}

		public int GetSite(out Microsoft.VisualStudio.OLE.Interop.IServiceProvider ppSP)
		{
			ppSP = null;
			return VSConstants.E_NOTIMPL;
		}

		/// <summary>
		/// Scans the designers and takes the first whose Moniker equals pszName under
		/// string.Equals, which is ordinal and case-sensitive. If none matches, pitemid stays
		/// VSITEMID_NIL and E_FAIL is returned.
		/// </summary>
		public int ParseCanonicalName(string pszName, out uint pitemid)
		{
			int				rc = VSConstants.S_OK;
			pitemid = VSConstants.VSITEMID_NIL;

			try
			{
				foreach(uint itemid in m_designers.Keys)
				{
					IBMVSDesigner		designer = m_designers[itemid];
					string				moniker = designer.Moniker;
	
					if (moniker.Equals(pszName))
					{
						pitemid = itemid;
						break;
					}
				}
				if (pitemid == VSConstants.VSITEMID_NIL)
				{
					rc = VSConstants.E_FAIL;
				}
			}
			catch (System.Exception)
			{
				throw;
			}
			return rc;
		}

		/// <summary>
		/// Always allows closing.
		/// </summary>
		public int QueryClose(out int pfCanClose)
		{
			pfCanClose = 1;
			return VSConstants.S_OK;
		}

		public int SetGuidProperty(uint itemid, int propid, ref Guid rguid)
		{
			return VSConstants.E_NOTIMPL;
		}

		public int SetProperty(uint itemid, int propid, object var)
		{
			return VSConstants.E_NOTIMPL;
		}

		public int SetSite(Microsoft.VisualStudio.OLE.Interop.IServiceProvider psp)
		{
			return VSConstants.E_NOTIMPL;
		}

		public int UnadviseHierarchyEvents(uint dwCookie)
		{
			return VSConstants.E_NOTIMPL;
		}

		public int Unused0()
		{
			return VSConstants.E_NOTIMPL;
		}

		public int Unused1()
		{
			return VSConstants.E_NOTIMPL;
		}

		public int Unused2()
		{
			return VSConstants.E_NOTIMPL;
		}

		public int Unused3()
		{
			return VSConstants.E_NOTIMPL;
		}

		public int Unused4()
		{
			return VSConstants.E_NOTIMPL;
		}
		#endregion

		#region Unimplemented IVsUIHierarchy interfaces
		/// <summary>
		/// No commands are handled for any item.
		/// </summary>
		public int ExecCommand(uint itemid, 
			ref Guid pguidCmdGroup,
			uint nCmdID, 
			uint nCmdexecopt, 
			IntPtr pvaIn, 
			IntPtr pvaOut)
		{
			return (int)Microsoft.VisualStudio.OLE.Interop.Constants.OLECMDERR_E_NOTSUPPORTED;
		}

		public int QueryStatusCommand(uint itemid, 
			ref Guid pguidCmdGroup,
			uint cCmds,
			OLECMD[] prgCmds,
			IntPtr pCmdText)
		{
			return VSConstants.E_NOTIMPL;
		}
		#endregion

		#region IVsPersistHierarchyItem Members
		/// <summary>
		/// Does not take ownership of the punkDocData reference; the caller keeps it. The
		/// pointer must not be null.
		/// </summary>
		public int IsItemDirty(uint itemid, IntPtr punkDocData, out int pfDirty)
		{
			// pfDirty starts at 0, so it still reads "clean" if the cast or the call throws first.
			int				rc = VSConstants.S_OK;
			pfDirty = 0;
			IVsPersistDocData
							persistDocData;

			// Wraps the shell's document data pointer as a managed object so the dirty check can
			// be handed to its IVsPersistDocData implementation.
			persistDocData = (IVsPersistDocData)Marshal.GetObjectForIUnknown(punkDocData);
			rc = persistDocData.IsDocDataDirty(out pfDirty);
			return rc;
		}

		/// <summary>
		/// Like IsItemDirty, this leaves the caller's reference on punkDocData. Any new moniker produced
		/// by a Save As is discarded, so the designer's moniker does not change here.
		/// </summary>
		public int SaveItem(VSSAVEFLAGS dwSave, 
			string pszSilentSaveAsName, 
			uint itemid, 
			IntPtr punkDocData, 
			out int pfCanceled)
		{
			IVsPersistDocData
							persistDocData;
			string			pbstrMkDocumentNew;
			int				rc;

			// Saving is handed entirely to the document data object, and its cancel flag goes
			// straight back to the caller.
			persistDocData = (IVsPersistDocData)Marshal.GetObjectForIUnknown(punkDocData);
			pbstrMkDocumentNew = null;
			rc = persistDocData.SaveDocData(dwSave, out pbstrMkDocumentNew, out pfCanceled);
			return rc;
		}
		#endregion

		/// <summary>
		/// Moves m_designers_position onto itemid and returns whether it got there. The fast path
		/// keeps the cursor when it already sits on itemid and the dictionary has not changed since
		/// the cursor was created. Otherwise the cursor restarts from the
		/// beginning and scans, and if the item is not found it is left past the end.
		/// </summary>
		private bool SeekToItem(uint itemid)
		{
			bool		rc = false;

			try
			{
				bool	keepgoing = true;

				// The cursor is kept only if it already sits on itemid and nothing was added or
				// removed since it was made. In the normal walk, FirstChild leaves the cursor on
				// the item the shell asks about next, so NextSibling needs no rescan.
				if (m_designers_position.Current.Key != itemid || m_designers_position_version != m_designers_version)
				{
					m_designers_position = m_designers.GetEnumerator();
					m_designers_position_version = m_designers_version;
					keepgoing = m_designers_position.MoveNext();
					while(keepgoing)
					{
						KeyValuePair<uint, IBMVSDesigner> current = m_designers_position.Current;

						if (current.Key == itemid)
						{
							break;
						}
						keepgoing = m_designers_position.MoveNext();
					}
				}
				// After a rescan that finds nothing, the cursor has moved past the end. The result
				// then relies on Current no longer holding itemid, and the caller turns false into
				// VSITEMID_NIL.
				rc = m_designers_position.Current.Key == itemid;
			}
			catch (System.Exception)
			{
				throw;
			}
			return rc;
		}
	}
}
