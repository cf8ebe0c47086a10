/*
 * Shows every WSDL stored in the local repository in a grid, with the chosen WSDL's metadata in an
 * XML editor and a test panel below. LoadWsdl() fills the grid and shows the first row. A row
 * click loads that row with LoadWsdl(Guid) and raises a select event. DeleteSelectedWsdl and
 * SaveWsdl write to the repository inside a transaction. bEnableWsdlDirty is cleared around each
 * of these steps, so editor changes made by the code leave IsWsdlDirty false, while user edits set
 * it; errors are shown in a message box, not thrown.
 */
namespace LocalRepositoryConsole.UserControls
{
	#region
	using System;
	using System.Linq;
	using System.Xml.Linq;
	using System.Windows.Forms;
	using System.ServiceModel.Description;
	using System.Data.SqlClient;
	using System.Transactions;

	using Microsoft.ManagementConsole;
	#endregion

	public partial class WsdlUserControl : UserControl, IFormViewControl
	{
		public event System.EventHandler RaiseEventWsdlChanged;
		public event SelectEventHandler RaiseEventWsdlSelect;
		public event System.EventHandler RaiseEventNoWsdl;

		private FormView view;
		public bool IsWsdlDirty { get; set; }
		/// <summary>
		/// While this is false, editor change events set IsWsdlDirty to false. Each load, save and
		/// delete clears it and restores true in a finally block.
		/// </summary>
		private bool bEnableWsdlDirty = true;
		/// <summary>
		/// This is the grid index of the row whose metadata is shown. A value of -1 means none, so
		/// the next click on any row loads it.
		/// </summary>
		private int selectedRow = -1;
		public WsdlUserControl()
		{
			InitializeComponent();
			dataGridViewWsdl.Columns["ColumnSelect"].Visible = false;
		}
		protected override void DestroyHandle()
		{
			Cleanup();
			base.DestroyHandle();
		}
		public void Cleanup()
		{
			xmlNotepadPanelControl1.XmlNotepadForm.Dispose();
		}

		public void ClearWsdl()
		{
			xmlNotepadPanelControl1.XmlNotepadForm.ClearXmlDocument();
			metadataTestUserControl1.ClearOutput();
		}
		public virtual void Initialize(FormView view)
		{
			this.Dock = System.Windows.Forms.DockStyle.Fill;
			this.view = view;
			splitContainer1.SplitterDistance = splitContainer1.ClientSize.Height / 3;
			xmlNotepadPanelControl1.XmlNotepadForm.RaiseEventOnModelChanged += (source, e) =>
			{
				// For example, during LoadWsdl the flag is false, so loading a document fires this
				// handler with IsWsdlDirty false and subscribers see no unsaved change.
				IsWsdlDirty = bEnableWsdlDirty;
				if (RaiseEventWsdlChanged != null) RaiseEventWsdlChanged(source, e);
			};
			IsWsdlDirty = false;
		}
		protected virtual void OnWsdlClick() { }
		private void dataGridViewWsdl_MouseClick(object sender, MouseEventArgs e)
		{
			DataGridView dataGridView = sender as DataGridView;
			DataGridView.HitTestInfo hitTest = dataGridView.HitTest(e.X, e.Y);
			// Clicks on the header or on empty grid space give a row index of -1 and are ignored.
			if (hitTest.RowIndex < 0) return;
			OnWsdlClick();
			if (hitTest.ColumnIndex == 0)
			{
				dataGridViewWsdl.SelectedRows[0].Cells["ColumnSelect"].Value = !(bool)dataGridViewWsdl.SelectedRows[0].Cells["ColumnSelect"].Value;
			}
			// Metadata is reloaded only when the clicked row differs from the one shown, so
			// repeated clicks on the same row keep edits in the editor.
			if (selectedRow != hitTest.RowIndex)
			{
				selectedRow = hitTest.RowIndex;
				if (dataGridView.Tag is WsdlImporter)
				{
					WsdlImporter importer = dataGridView.Tag as WsdlImporter;
				}
				else
				{
					string value = (string)dataGridViewWsdl.SelectedRows[0].Cells["ColumnId"].Value;
					LoadWsdl(new Guid(value));
				}
			}
			if (RaiseEventWsdlSelect != null)
			{
				// The event takes its values from the selected row, which holds the select flag as
				// a bool and the id as a string.
				bool isSelected = (bool)dataGridViewWsdl.SelectedRows[0].Cells["ColumnSelect"].Value;
				string id = (string)dataGridViewWsdl.SelectedRows[0].Cells["ColumnId"].Value;
				string name = (string)dataGridViewWsdl.SelectedRows[0].Cells["ColumnName"].Value;
				RaiseEventWsdlSelect(sender, new SelectEventArgs { IsSelected = isSelected, Id = id, Name = name });
			}
		}
		public bool DeleteSelectedWsdl()
		{
			bool bRc = false;
			try
			{
				bEnableWsdlDirty = false;
				// Without exactly one selected row, nothing is deleted, subscribers are told there
				// is no WSDL, and false is returned.
				if (dataGridViewWsdl.SelectedRows.Count == 1)
				{
					LocalRepositoryDataContext dc = ((LocalRepositorySnapIn)(view.SnapIn)).Repository;
					using (TransactionScope tc = new TransactionScope())
					{
						Guid id = new Guid((string)dataGridViewWsdl.SelectedRows[0].Cells["ColumnId"].Value);
						// The first endpoint found that points to this WSDL is detached in the
						// same transaction, before the WSDL row is deleted.
						Endpoint ep = dc.Endpoints.FirstOrDefault(e=>e.wsdlId==id);
						if (ep != null)
					    {
							ep.wsdlId = null;
						}
						Wsdl wsdl = dc.Wsdls.FirstOrDefault(e => e.id == id);
						if (wsdl == null) throw new Exception("Internal error: the requested wsdl resource doesn't exist in the repository");
						dc.Wsdls.DeleteOnSubmit(wsdl);
						// If SubmitChanges throws, Complete is never reached, so the transaction
						// rolls back. The catch then shows the inner error when there is one.
						dc.SubmitChanges();
						tc.Complete();
					}
					bRc = true;
				}
				else
				{
					if (RaiseEventNoWsdl != null) RaiseEventNoWsdl(this, new EventArgs());
				}
			}
			catch (Exception ex)
			{
				MessageBox.Show(ex.InnerException == null ? ex.Message : ex.InnerException.Message, "Deleting resource", MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
			finally
			{
				bEnableWsdlDirty = true;
			}
			return bRc;
		}
		public void LoadWsdl()
		{
			try
			{
				bEnableWsdlDirty = false;
				dataGridViewWsdl.Columns["ColumnSelect"].Visible = false;
				dataGridViewWsdl.Tag = null;
				dataGridViewWsdl.Rows.Clear();
				selectedRow = -1;
				ClearWsdl();
				LocalRepositoryDataContext dc = ((LocalRepositorySnapIn)(view.SnapIn)).Repository;
				var q = from w in dc.Wsdls
						select w;
				foreach (LocalRepositoryConsole.Wsdl item in q)
				{
					// Values follow the designer's column order: select flag, name, topic,
					// version, created, updated, description, id.
					dataGridViewWsdl.Rows.Add(new object[] { false, item.name, item.topic, item.version, item.createdDT.ToString(), item.updatedDT.ToString(), item.description, item.id.ToString() });
				}
				if (dataGridViewWsdl.Rows.Count > 0)
				{
					string strWsdlId = (string)dataGridViewWsdl.Rows[0].Cells["ColumnId"].Value;
					LoadWsdl(new Guid(strWsdlId));
					// The row shown becomes the selection, as a click on it would make it.
					selectedRow = 0;
					OnWsdlClick();
					if (RaiseEventWsdlSelect != null)
						RaiseEventWsdlSelect(dataGridViewWsdl, new SelectEventArgs { IsSelected = false, Id = strWsdlId, Name = (string)dataGridViewWsdl.Rows[0].Cells["ColumnName"].Value });
				}
				else
				{
					if (RaiseEventNoWsdl != null) RaiseEventNoWsdl(this, new EventArgs());
				}
			}
			catch (Exception ex)
			{
				MessageBox.Show(ex.InnerException == null ? ex.Message : ex.InnerException.Message, "Loading resource", MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
			finally
			{
				bEnableWsdlDirty = true;
			}
		}
		public void LoadWsdl(Guid wsdlId)
		{
			try
			{
				bEnableWsdlDirty = false;
				LocalRepositoryDataContext dc = ((LocalRepositorySnapIn)(view.SnapIn)).Repository;
				var q = from w in dc.Wsdls
						where w.id == wsdlId
						select w;
				LocalRepositoryConsole.Wsdl wsdl = q.FirstOrDefault();
				// The editor is left unchanged when the id is not found or has no metadata.
				// LoadWsdl() clears the editor first; a row click does not.
				if (wsdl != null && wsdl.metadata != null)
				{
					xmlNotepadPanelControl1.XmlNotepadForm.LoadXmlDocument(wsdl.metadata.ToString());
					metadataTestUserControl1.SvcutilArguments = wsdl.name;
				}
			}
			catch (Exception ex)
			{
				MessageBox.Show(ex.InnerException == null ? ex.Message : ex.InnerException.Message, "Loading resource", MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
			finally
			{
				bEnableWsdlDirty = true;
			}
		}
		public void SaveWsdl(Guid wsdlId)
		{
			this.Cursor = Cursors.WaitCursor;
			bEnableWsdlDirty = false;
			try
			{
				LocalRepositoryDataContext dc = ((LocalRepositorySnapIn)(view.SnapIn)).Repository;
				using (TransactionScope tc = new TransactionScope())
				{
					var q = from w in dc.Wsdls
							where w.id == wsdlId
							select w;
					LocalRepositoryConsole.Wsdl wsdl = q.FirstOrDefault();
					if (wsdl == null) throw new Exception("Internal error: The wsdl resource doesn't exist in the repository");
					// The editor text is parsed as one XML element. Malformed text throws here,
					// before anything is submitted, and the catch shows the error.
					wsdl.metadata = XElement.Parse(xmlNotepadPanelControl1.XmlNotepadForm.GetCurrentXmlDocument);
					dc.SubmitChanges();
					tc.Complete();
				}
			}
			catch (Exception ex)
			{
				MessageBox.Show(ex.InnerException == null ? ex.Message : ex.InnerException.Message, "Saving resource", MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
			finally
			{
				// The cursor and the dirty flag are restored whether or not the save succeeded.
				this.Cursor = Cursors.Default;
				bEnableWsdlDirty = true;
			}
		}

		private void xmlNotepadPanelControl1_Click(object sender, EventArgs e)
		{
		}
	}
}
