#region Using directives

using System;
using System.Collections;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using VelroRio.Text;

#endregion

namespace VelroRio.WinControls.DualSelectBox
{
	/// <summary>
	/// Display a DualSelectBox control.
	/// </summary>
	[ToolboxBitmap(typeof(DualSelectBox), "DualSelectBox")]
	[Description("DualSelectBox component.")]
	public class DualSelectBox : System.Windows.Forms.UserControl
	{
		/// <summary>
		/// Original object as the caller passed it. ToBaseType writes results back into it, and
		/// SetToolTip checks its type, so it is not replaced by the converted table.
		/// </summary>
		object dataSource = null;		
		object displayMember = null;
		object selectedMember = null;
		string toolTipDisplayMember = null;

		string selectedMemberCore = null;
		string displayMemberCore = null;
		DataTable dataSourceCore = null;
		Size buttonSizeCore = new Size();
		Size controlMinSizeCore = new Size();
		/// <summary>
		/// Holds only the state. The layout reads it to decide whether to reserve room for the
		/// filter box.
		/// </summary>
		bool isFilterBoxVisibleCore = true;
		/// <summary>
		/// Index pressed in the list by the last mouse down, or -1 when no item was hit. It is also
		/// reset after every move and every change of the filter.
		/// </summary>
		int indexOfItemUnderMouseToDragCore;
		/// <summary>
		/// List of the last mouse down, so that a Shift press anchors only on an index of its own
		/// list.
		/// </summary>
		ListBox listBoxUnderMouseToDragCore;
		/// <summary>
		/// Shift anchor for a range drag. It is -1 when Shift was not held, and the drag then uses
		/// the current selection instead of a range.
		/// </summary>
		int previousIndexCore;
		/// <summary>
		/// Empty means no drag is pending. Otherwise it is the DragSize box around the press point
		/// that the pointer must leave before a drag starts.
		/// </summary>
		Rectangle dragBoxFromMouseDownCore = Rectangle.Empty;
		private System.Windows.Forms.Button btnMoveToToSelectedAllCore;
		private System.Windows.Forms.Button btnMoveToToSelectedCore;
		private System.Windows.Forms.Button btnMoveToToAvailabledCore;
		private System.Windows.Forms.Button btnMoveToToAvailabledAllCore;
		private System.Windows.Forms.Label lblSelectedListHeadCore;
		private System.Windows.Forms.Label lblAvaibledListHeadCore;
		private System.Windows.Forms.TextBox tbFilterCore;
		private System.Windows.Forms.ListBox lbAvailabledListCore;
		private System.Windows.Forms.ListBox lbSelectedListCore;
		private System.Windows.Forms.ToolTip toolTip;
	
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;
		
		/// <summary>
		/// Constructor.
		/// </summary>
		public DualSelectBox()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
			components = new System.ComponentModel.Container();
			toolTip = new ToolTip(components);

			lbAvailabledListCore.MouseHover += new System.EventHandler(lbListCore_MouseIn);
			lbSelectedListCore.MouseHover += new System.EventHandler(lbListCore_MouseIn);
			lbAvailabledListCore.MouseMove += new MouseEventHandler(lbListCore_MouseIn);
			lbSelectedListCore.MouseMove += new MouseEventHandler(lbListCore_MouseIn);
			

            #region Set default values
			// Defaults must be set before the OnSizeChanged call below, because the layout reads
			// them.
			buttonSizeCore = new Size(48, 23);
			controlMinSizeCore = new Size(230, 250);
			isFilterBoxVisibleCore = true;
            #endregion
            
            #region Calculate and set control's appearance
			// Runs the layout once so the designer positions are replaced by the computed ones.
			this.OnSizeChanged(EventArgs.Empty);
			#endregion
            License.ShowMessageOnce();
        }
		
		#region Component Designer generated code
		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
				if (components != null) 
					components.Dispose();
			base.Dispose( disposing );
		}
		

		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.lbAvailabledListCore = new System.Windows.Forms.ListBox();
            this.lbSelectedListCore = new System.Windows.Forms.ListBox();
            this.btnMoveToToSelectedAllCore = new System.Windows.Forms.Button();
            this.btnMoveToToSelectedCore = new System.Windows.Forms.Button();
            this.btnMoveToToAvailabledCore = new System.Windows.Forms.Button();
            this.btnMoveToToAvailabledAllCore = new System.Windows.Forms.Button();
            this.lblSelectedListHeadCore = new System.Windows.Forms.Label();
            this.lblAvaibledListHeadCore = new System.Windows.Forms.Label();
            this.tbFilterCore = new System.Windows.Forms.TextBox();
            this.SuspendLayout();
            // 
            // lbAvailabledListCore
            // 
            this.lbAvailabledListCore.AllowDrop = true;
            this.lbAvailabledListCore.Location = new System.Drawing.Point(0, 50);
            this.lbAvailabledListCore.Name = "lbAvailabledListCore";
            this.lbAvailabledListCore.SelectionMode = System.Windows.Forms.SelectionMode.MultiExtended;
            this.lbAvailabledListCore.Size = new System.Drawing.Size(80, 147);
            this.lbAvailabledListCore.TabIndex = 0;
            this.lbAvailabledListCore.MouseDown += new System.Windows.Forms.MouseEventHandler(this.lb_MouseDown);
            this.lbAvailabledListCore.DoubleClick += new System.EventHandler(this.lb_DoubleClick);
            this.lbAvailabledListCore.DragDrop += new System.Windows.Forms.DragEventHandler(this.lb_DragDrop);
            this.lbAvailabledListCore.MouseUp += new System.Windows.Forms.MouseEventHandler(this.lb_MouseUp);
            this.lbAvailabledListCore.MouseMove += new System.Windows.Forms.MouseEventHandler(this.lb_MouseMove);
            this.lbAvailabledListCore.DragEnter += new System.Windows.Forms.DragEventHandler(this.lb_DragEnter);
            // 
            // lbSelectedListCore
            // 
            this.lbSelectedListCore.AllowDrop = true;
            this.lbSelectedListCore.Location = new System.Drawing.Point(145, 48);
            this.lbSelectedListCore.Name = "lbSelectedListCore";
            this.lbSelectedListCore.SelectionMode = System.Windows.Forms.SelectionMode.MultiExtended;
            this.lbSelectedListCore.Size = new System.Drawing.Size(80, 147);
            this.lbSelectedListCore.TabIndex = 1;
            this.lbSelectedListCore.MouseDown += new System.Windows.Forms.MouseEventHandler(this.lb_MouseDown);
            this.lbSelectedListCore.DoubleClick += new System.EventHandler(this.lb_DoubleClick);
            this.lbSelectedListCore.DragDrop += new System.Windows.Forms.DragEventHandler(this.lb_DragDrop);
            this.lbSelectedListCore.MouseUp += new System.Windows.Forms.MouseEventHandler(this.lb_MouseUp);
            this.lbSelectedListCore.MouseMove += new System.Windows.Forms.MouseEventHandler(this.lb_MouseMove);
            this.lbSelectedListCore.DragEnter += new System.Windows.Forms.DragEventHandler(this.lb_DragEnter);
            // 
            // btnMoveToToSelectedAllCore
            // 
            this.btnMoveToToSelectedAllCore.Location = new System.Drawing.Point(88, 64);
            this.btnMoveToToSelectedAllCore.Name = "btnMoveToToSelectedAllCore";
            this.btnMoveToToSelectedAllCore.Size = new System.Drawing.Size(48, 23);
            this.btnMoveToToSelectedAllCore.TabIndex = 2;
            this.btnMoveToToSelectedAllCore.Text = ">>";
            this.btnMoveToToSelectedAllCore.Click += new System.EventHandler(this.btnMoveToToSelectedAllCore_Click);
            // 
            // btnMoveToToSelectedCore
            // 
            this.btnMoveToToSelectedCore.Location = new System.Drawing.Point(88, 96);
            this.btnMoveToToSelectedCore.Name = "btnMoveToToSelectedCore";
            this.btnMoveToToSelectedCore.Size = new System.Drawing.Size(48, 23);
            this.btnMoveToToSelectedCore.TabIndex = 3;
            this.btnMoveToToSelectedCore.Text = ">";
            this.btnMoveToToSelectedCore.Click += new System.EventHandler(this.btnMoveToToSelectedCore_Click);
            // 
            // btnMoveToToAvailabledCore
            // 
            this.btnMoveToToAvailabledCore.Location = new System.Drawing.Point(88, 128);
            this.btnMoveToToAvailabledCore.Name = "btnMoveToToAvailabledCore";
            this.btnMoveToToAvailabledCore.Size = new System.Drawing.Size(48, 23);
            this.btnMoveToToAvailabledCore.TabIndex = 4;
            this.btnMoveToToAvailabledCore.Text = "<";
            this.btnMoveToToAvailabledCore.Click += new System.EventHandler(this.btnMoveToToAvailabledCore_Click);
            // 
            // btnMoveToToAvailabledAllCore
            // 
            this.btnMoveToToAvailabledAllCore.Location = new System.Drawing.Point(88, 160);
            this.btnMoveToToAvailabledAllCore.Name = "btnMoveToToAvailabledAllCore";
            this.btnMoveToToAvailabledAllCore.Size = new System.Drawing.Size(48, 23);
            this.btnMoveToToAvailabledAllCore.TabIndex = 5;
            this.btnMoveToToAvailabledAllCore.Text = "<<";
            this.btnMoveToToAvailabledAllCore.Click += new System.EventHandler(this.btnMoveToToAvailabledAllCore_Click);
            // 
            // lblSelectedListHeadCore
            // 
            this.lblSelectedListHeadCore.Location = new System.Drawing.Point(144, 0);
            this.lblSelectedListHeadCore.Name = "lblSelectedListHeadCore";
            this.lblSelectedListHeadCore.Size = new System.Drawing.Size(64, 23);
            this.lblSelectedListHeadCore.TabIndex = 6;
            this.lblSelectedListHeadCore.Text = "Selected:";
            this.lblSelectedListHeadCore.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblAvaibledListHeadCore
            // 
            this.lblAvaibledListHeadCore.Location = new System.Drawing.Point(0, 0);
            this.lblAvaibledListHeadCore.Name = "lblAvaibledListHeadCore";
            this.lblAvaibledListHeadCore.Size = new System.Drawing.Size(80, 23);
            this.lblAvaibledListHeadCore.TabIndex = 7;
            this.lblAvaibledListHeadCore.Text = "Available:";
            this.lblAvaibledListHeadCore.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // tbFilterCore
            // 
            this.tbFilterCore.Location = new System.Drawing.Point(0, 24);
            this.tbFilterCore.Name = "tbFilterCore";
            this.tbFilterCore.Size = new System.Drawing.Size(80, 20);
            this.tbFilterCore.TabIndex = 8;
            this.tbFilterCore.Text = "";
            this.tbFilterCore.TextChanged += new System.EventHandler(this.tbFilter_TextChanged);
            // 
            // DualSelectBox
            // 
            this.AutoScroll = true;
            this.AutoScrollMinSize = new System.Drawing.Size(230, 250);
            this.Controls.Add(this.tbFilterCore);
            this.Controls.Add(this.lblAvaibledListHeadCore);
            this.Controls.Add(this.lblSelectedListHeadCore);
            this.Controls.Add(this.btnMoveToToAvailabledAllCore);
            this.Controls.Add(this.btnMoveToToAvailabledCore);
            this.Controls.Add(this.btnMoveToToSelectedCore);
            this.Controls.Add(this.btnMoveToToSelectedAllCore);
            this.Controls.Add(this.lbSelectedListCore);
            this.Controls.Add(this.lbAvailabledListCore);
            this.Name = "DualSelectBox";
            this.Size = new System.Drawing.Size(230, 250);
            this.SizeChanged += new System.EventHandler(this.DualSelectBox_SizeChanged);
            this.ResumeLayout(false);
		}
		#endregion


		/// <summary>
        /// This function is mandet to set binding individualy rather than using DataSource, DisplayMember, SelectedMember properties. If you set binding directly without calling this function you can have errors or excaptions or it works not properly.
        /// Binds the control to the provided data source using display and data value members. 
        /// Possible situations: 
        /// dataSource type is Array, DualSelectCollection or IList Items type is Array or IList or primitive type, DataTable or simple scalar type(such as Int or String)), displayMember is String or property name, SelectedMember is String or property name, 
        /// dataSource type is Array, IList or primitive type(such as Int or String), displayMember is DataSetName.TableName strings(when displayMember is property name) or property name, selectedMember is DataSetName.TableName strings(when selectedMember is property name) or property name, 
        /// dataSource type is DataSetName, display is TableName.MemberName, selectedMember is TableName.MemberName, 
        /// dataSource type is DataTable and displayMember and selectedMember are accurate string values
        /// </summary>
        /// <param name="dataSource">This object specifies the type of objects, displaymember and selectmember such as a collection of wines or a DataSet with each table containing a collection of wines.</param>
        /// <param name="displayMember">
        /// When dataSource is custom collection should be accurate property. Example input: "Name"
        /// When dataSource is Array or IList should be string type value. Example input: "Name"
        /// When dataSource is DataSet should be table name and field name of the table accurately. Example input: "TableName.FiledName"
        /// When dataSource is DataTable should be accurate field name. Example input: "FieldName"
        /// </param>
        /// <param name="selectedMember">
        /// When dataSource is custom collection should be accurate property. Example input: "Name"
        /// When dataSource is Array or IList should be string type value. Example input: "Name"
        /// When dataSource is DataSet should be table name and field name of the table accurately. Example input: "TableName.FiledName"
        /// When dataSource is DataTable should be accurate field name. Example input: "FieldName"
        /// </param>
		public void SetBinding(object dataSource, object displayMember, object selectedMember)
		{
			// A null source is ignored, and any existing binding stays as it was.
			if(dataSource == null) return;
			this.dataSource = dataSource;
			this.displayMember = displayMember;
			this.selectedMember = selectedMember;

			// A DualSelectCollection is an IList through CollectionBase, so it is converted here
			// too. The parameter is reassigned, but the dataSource field keeps the original
			// object.
			if(dataSource is Array || dataSource is IList)
			{
                dataSource = Conversion.DataTableFromObject(dataSource);
                // set DataMembers
                displayMember = StringTable.ResourceText08();
                // For arrays and lists the caller's member names are ignored. The names come from
                // the string table to match the columns of the converted table.
                selectedMember = StringTable.ResourceText09();
                toolTipDisplayMember = StringTable.ResourceText10();
			}
			// A converted array or list also reaches this branch when the conversion yields a
			// DataTable.
			if(dataSource is DataTable)
			{
				dataSourceCore = (DataTable)dataSource;
				// A dotted name is the DataSet form "Table.Column". It is rejected here and leaves
				// the member unset, so no binding is made.
				if(displayMember != null && displayMember.ToString().IndexOf('.') == -1)
				{
					displayMemberCore = displayMember.ToString();
				} 
                else 
                {
					displayMemberCore = null;
				}
				if(selectedMember != null && selectedMember.ToString().IndexOf('.') == -1)
				{
					selectedMemberCore = selectedMember.ToString();
				} 
                else 
                {
					selectedMemberCore = null;
				}
			} 
            else if(dataSource is DataSet)
			{
				// Splits "Table.Column" and uses only the first two parts. For example,
				// "Wines.Name" gives table "Wines" and column "Name".
				if(displayMember != null && displayMember.ToString().IndexOf('.') != -1)
				{
					string[] memberNameValues = displayMember.ToString().Split('.');
					dataSourceCore = ((DataSet)dataSource).Tables[memberNameValues[0]];
					displayMemberCore = memberNameValues[1];
				}
                else
                {
					displayMemberCore = null;
				}
				if(selectedMember != null && selectedMember.ToString().IndexOf('.') != -1)
				{
					string[] selectedMemberValues = selectedMember.ToString().Split('.');
					// The selected member's table is assigned last, so it wins when the two names
					// point at different tables.
					dataSourceCore = ((DataSet)dataSource).Tables[selectedMemberValues[0]];
					selectedMemberCore = selectedMemberValues[1];
				} 
                else 
                {
					selectedMemberCore = null;
				}
			}
            else
            {
                // Also thrown when an array or list converts to something other than a DataTable.
                throw new Exception("Incorrect DataSource type!");
            }
			// The lists bind only once source, display and flag column are all known. Setting the
			// three properties one by one therefore binds on the last of them.
			if(dataSourceCore != null && displayMemberCore != null && selectedMemberCore != null)
				SetListDataSources();
		}

		/// <summary>
		/// Both lists view the same table, split by the boolean flag column. The available view is
		/// given false and the selected view true. Moving an item toggles the flag and the row
		/// switches views without any copying.
		/// </summary>
		private void SetListDataSources()
		{
			#region Set DataSource propetries for controls
			DataView dvAvailabled = new DataView(dataSourceCore, string.Format(StringTable.ResourceText07(), selectedMemberCore, false), null, DataViewRowState.CurrentRows);
			lbAvailabledListCore.DataSource = dvAvailabled;
			lbAvailabledListCore.DisplayMember = displayMemberCore;
			DataView dvSelected = new DataView(dataSourceCore, string.Format(StringTable.ResourceText07(), selectedMemberCore, true), null, DataViewRowState.CurrentRows);
			lbSelectedListCore.DataSource = dvSelected;
			lbSelectedListCore.DisplayMember = displayMemberCore;
			#endregion
		}

		/// <summary>
		/// The index is -1 when the pointer is over no item. The cast requires the list items to be
		/// DataRowViews from the bound views.
		/// </summary>
		private void SetToolTip(object sender, int itemIndex)
		{
			if(itemIndex == -1 || toolTipDisplayMember == null) return;
			// Tooltips only appear when the original source is a DataTable, DataSet or
			// DualSelectCollection.
			if(dataSource is DataTable || dataSource is DataSet || dataSource is DualSelectCollection)
			{
				ListBox lb = (ListBox)sender;
                toolTip.SetToolTip(lb, ((DataRowView)lb.Items[itemIndex])[toolTipDisplayMember].ToString());
			}
		}
		
		/// <summary>
		/// Converts dataSource to its based type
		/// </summary>

		public void  ToBaseType()
		{
			// This check must stay before the IList test, because DualSelectCollection is itself
			// an IList and would otherwise take that branch.
			if(dataSource is DualSelectCollection)
			{
				Conversion.DualSelectCollectionFromDataTable(dataSourceCore, ref dataSource);
			} 
            else if(dataSource is Array || dataSource is IList)
			{
				Conversion.ObjectsFromDataTable(dataSourceCore, dataSource, ref displayMember, ref selectedMember);
			}
		}

		/// <summary>
		/// A hover passes fromHover as true, so it refreshes the tooltip even when inactive. Mouse
		/// moves refresh it only while the tooltip is active. The cursor is converted from screen
		/// to list coordinates.
		/// </summary>
		private void lbListCore_MouseIn(object sender, bool fromHover)
		{
			if(!(sender is ListBox)) return;
			if(fromHover || toolTip.Active)
			{
				Point cursorPosition = System.Windows.Forms.Cursor.Position;
				Point mouseLocation = (sender as ListBox).PointToClient(cursorPosition);
				SetToolTip(sender, (sender as ListBox).IndexFromPoint(mouseLocation));
			}
		}
        /// <summary>
        /// Gets or sets the title text of the availabled list.
        /// </summary>
        [Category("Properties"), Browsable(true), Description("The title text of the availabled list.")]
        public string AvailabledListHead
        {
            get 
            {
                return lblAvaibledListHeadCore.Text;
            }
            set
            {
                lblAvaibledListHeadCore.Text = value;
                // Re-runs the layout because the header height depends on the text length.
                this.OnSizeChanged(EventArgs.Empty);
            }
        }
        /// <summary>
        /// Gets or sets the object this control will use to get its items.
        /// </summary>
        [Category("Data"), Browsable(true), TypeConverter("System.Windows.Forms.Design.DataSourceConverter, System.Design"), Description("Indicates the list this control will use to get its items.")]
        public object DataSource
        {
            set 
            {
                dataSource = value;
                SetBinding(value, displayMember, selectedMember);
            }
            get
            {
                return this.dataSource;
            }
        }
        /// <summary>
        /// Gets or sets the property to display for the items in this control.
        /// </summary>
        [Bindable(true), Category("Data"), Browsable(true), Editor("System.Windows.Forms.Design.DataMemberFieldEditor, System.Design", "System.Drawing.Design.UITypeEditor, System.Drawing"), Description("Indicates the property to display for the items in this control.")]
        public object DisplayMember
        {
            set
            {
                this.displayMember = value;
                SetBinding(this.dataSource, value, this.selectedMember);
            }
            get
            {
                return this.displayMember;
            }
        }
        /// <summary>
        /// Gets or sets the tooltip property to display for the items in this control.
        /// </summary>
        [Bindable(true), Category("Data"), Browsable(true), Editor("System.Windows.Forms.Design.DataMemberFieldEditor, System.Design", "System.Drawing.Design.UITypeEditor, System.Drawing"), Description("Indicates the tooltip property to display for the items in this control.")]
        public string ToolTipDisplayMember
        {
            set
            {
                toolTipDisplayMember = value;
                // Only resolves "Table.Column" when a DataSet is already the source, so set this
                // after DataSource. It also switches the table used by moves and filtering,
                // without rebinding the lists.
                if(this.dataSource is DataSet && toolTipDisplayMember != null && toolTipDisplayMember.IndexOf('.') != -1)
                {
                    string[] memberNameValues = toolTipDisplayMember.Split('.');
                    dataSourceCore = ((DataSet)this.dataSource).Tables[memberNameValues[0]];
                    toolTipDisplayMember = memberNameValues[1];
                }
            }
            get
            {
                return this.toolTipDisplayMember;
            }
        }
        /// <summary>
        /// Gets or sets the property of the item used for internal selection.
        /// </summary>
        [Bindable(true), Category("Data"), Browsable(true), Editor("System.Windows.Forms.Design.DataMemberFieldEditor, System.Design", "System.Drawing.Design.UITypeEditor, System.Drawing"), Description("Indicates the property of the item used for internal selection.")]
        public object SelectedMember
        {
            set
            {
                this.selectedMember = value;
                SetBinding(this.dataSource, this.displayMember, value);
            }
            get
            {
                return this.selectedMember;
            }
        }
        /// <summary>
        /// Gets or sets a value indicating whether the tool tip is currently active.
        /// </summary>
        [Category("ToolTip"), Browsable(true), Description("Determines if the tool tip is active. A tip will only appear if the tooltip has been activated.")]
        public bool Active
        {
            get 
            {
                return toolTip.Active;
            }
            set
            {
                toolTip.Active = value;
            }
        }
        /// <summary>
        /// Gets or sets a value that sets the value of AutoPopDelay, InitialDelay, and ReshowDelay to the appropriate values.
        /// </summary>
        [Category("ToolTip"), Browsable(true), Description("Sets the value of AutoPopDelay, InitialDelay, and ReshowDelay to the appropriate values.")]
        public int AutomaticDelay
        {
            get 
            {
                return toolTip.AutomaticDelay;
            }
            set
            {
                toolTip.AutomaticDelay = value;
            }
        }
        /// <summary>
        /// Gets or sets the length of time, in milliseconds, that the pointer must remain stationary within a tool tip 
        /// </summary>
        [Category("ToolTip"), Browsable(true), Description("Determines the length of time the pointer must remain stationary within a tool tip region before the tool tip window appears.")]
        public int InitialDelay
        {
            get 
            {
                return toolTip.InitialDelay;
            }
            set
            {
                toolTip.InitialDelay = value;
            }
        }
        /// <summary>
        /// Gets or sets the length of time, in milliseconds, it takes for subsequent tool tip windows to appear as the pointer moves from one tool tip region to another.
        /// </summary>
        [Category("ToolTip"), Browsable(true), Description("Determines the length of time it takes for subsequent tool tip windows to appear as the pointer moves from one tool tip region to another.")]
        public int ReshowDelay
        {
            get 
            {
                return toolTip.ReshowDelay;
            }
            set
            {
                toolTip.ReshowDelay = value;
            }
        }
        /// <summary>
        /// Gets or sets a value indicating whether the tool tip is displayed 
        /// even when its parent control is not active.
        /// </summary>
        [Category("ToolTip"), Browsable(true), Description("Determines if the tool tip will be displayed always, even if the parent window is not active.")]
        public bool ShowAlways
        {
            get 
            {
                return toolTip.ShowAlways;
            }
            set
            {
                toolTip.ShowAlways = value;
            }
        }
        /// <summary>
        /// Gets or sets the amount of time, in milliseconds, that the tool tip window remains visible if the pointer is stationary within a tool tip region.
        /// </summary>
        [Category("ToolTip"), Browsable(true), Description("Determines the length of time the tool tip window remains visible if the pointer is stationary inside a tool tip region.")]
        public int AutoPopDelay
        {
            get 
            {
                return toolTip.AutoPopDelay;
            }
            set
            {
                toolTip.AutoPopDelay = value;
            }
        }
        /// <summary>
        /// Gets or sets the title text of the selected list.
        /// </summary>
        [Category("Properties"), Browsable(true), Description("The title text of the selected list.")]
        public string SelectedListHead
        {
            get 
            {
                return lblSelectedListHeadCore.Text;
            }
            set
            {
                lblSelectedListHeadCore.Text = value;
                this.OnSizeChanged(EventArgs.Empty);
            }
        }
        /// <summary>
        /// Gets or sets determines whether the filter box is visible or hidden.
        /// </summary>
        [Category("Properties"), Browsable(true), DefaultValue(true), Description("Determines whether the filter box is visible or hidden.")]
        public bool IsFilterBoxVisible
        {
            get 
            {
                return isFilterBoxVisibleCore;
            }
            set
            {
                isFilterBoxVisibleCore = value;
                tbFilterCore.Visible = isFilterBoxVisibleCore;
                this.OnSizeChanged(EventArgs.Empty);
            }
        }

        private ItemUpdatedEventHandler itemUpdated;
        /// <summary>
        /// Occurs when an item is moved between the lists.
        /// </summary>
		[Description("Occurs when items array must be move in specified direction.")]
        [Browsable(true)]
        public event ItemUpdatedEventHandler OnItemUpdated
        {
            // Synchronized accessors lock on this instance while the handler list changes.
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                itemUpdated += value;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                itemUpdated -= value;
            }
        }

        /// <summary>
        /// Checks if event handler is initialized and invokes it.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">An ItemUpdatedEventArgs that contains the parameters.</param>
        protected void ItemUpdated(object sender, ItemUpdatedEventArgs e)
        {
            if(itemUpdated != null)
                itemUpdated(sender, e);
        }

		private void lbListCore_MouseIn(object sender, EventArgs e)
		{
            lbListCore_MouseIn(sender, true);
		}

		private void lbListCore_MouseIn(object sender, System.Windows.Forms.MouseEventArgs e)
		{
            lbListCore_MouseIn(sender, false);
		}

		/// <summary>
		/// Setting Width or Height below raises SizeChanged again, so this handler runs
		/// re-entrantly once for the corrected size.
		/// </summary>
		private void DualSelectBox_SizeChanged(object sender, EventArgs e)
		{
			this.SuspendLayout();

			// sets correct control size
			if(this.Width < controlMinSizeCore.Width) 
			{
                this.Width = controlMinSizeCore.Width;
			}
            if (this.Height < controlMinSizeCore.Height)
            {
                this.Height = controlMinSizeCore.Height;
            }

			int controlWidth = this.Width < controlMinSizeCore.Width ?  controlMinSizeCore.Width : this.Width;
			int controlHeight = this.Height < controlMinSizeCore.Height ? controlMinSizeCore.Height : this.Height;
			
			int generalGap = 8;
			
			// Each list gets half of what is left after the button column and two gaps. For
			// example, (230 - 48 - 2*8) / 2 = 83.
			int bodyPartWidth = (controlWidth - buttonSizeCore.Width - 2 * generalGap)/2;
            #region arrangement of label in Available list
            lblAvaibledListHeadCore.Location = new Point(0,0);
			// A blank header gets zero height, and the gap under it is then dropped as well.
			if (lblAvaibledListHeadCore.Text.Trim().Length == 0)
			{
				lblAvaibledListHeadCore.Height = 0;
			}
			else
			{
                // Estimates the wrapped line count as text length times font size divided by the
                // width. "Available:" at 8.25 pt gives 82.5, which rounds to 82. Then 82 / 83 = 0,
                // so one line of Font.Height.
                lblAvaibledListHeadCore.Height = ((Convert.ToInt32(lblAvaibledListHeadCore.Text.Length * lblAvaibledListHeadCore.Font.Size) / bodyPartWidth) + 1) * lblAvaibledListHeadCore.Font.Height;
			}
			lblAvaibledListHeadCore.Width = bodyPartWidth;
			#endregion  
            #region arrangement of label in Selected list
            // The selected column is right-aligned. With a width of 230 and a column of 83 it
            // starts at x = 147.
            lblSelectedListHeadCore.Location = new Point(controlWidth - bodyPartWidth, 0);
			if (lblSelectedListHeadCore.Text.Trim().Length == 0)
			{
				lblSelectedListHeadCore.Height = 0;
			}
			else
			{
                lblSelectedListHeadCore.Height = ((Convert.ToInt32(lblSelectedListHeadCore.Text.Length * lblSelectedListHeadCore.Font.Size) / bodyPartWidth) + 1) * lblSelectedListHeadCore.Font.Height;
			}
			lblSelectedListHeadCore.Width = bodyPartWidth;
			#endregion  

            #region lb lists and filter box
            int filterBoxHeight = isFilterBoxVisibleCore ? tbFilterCore.Height + generalGap : 0;
            int labelsMaxHeight = Math.Max(lblAvaibledListHeadCore.Height, lblSelectedListHeadCore.Height);
            // The gap is added only when at least one header is shown.
            labelsMaxHeight = labelsMaxHeight == 0 ? 0 : labelsMaxHeight + generalGap;
			tbFilterCore.Width = bodyPartWidth;
			tbFilterCore.Location = new Point(0,labelsMaxHeight);
			lbAvailabledListCore.Size = new Size(bodyPartWidth,controlHeight - labelsMaxHeight - filterBoxHeight);
			lbSelectedListCore.Size = lbAvailabledListCore.Size;
			lbAvailabledListCore.Location = new Point(0,labelsMaxHeight + filterBoxHeight);
			lbSelectedListCore.Location = new Point(controlWidth - bodyPartWidth,labelsMaxHeight + filterBoxHeight);
			#endregion

            #region buttons location

			int btnLeft = bodyPartWidth + generalGap;
			// Centres four buttons and three gaps vertically. For example, 4*23 + 3*8 = 116, so on
			// a height of 250 the top is (250 - 116) / 2 = 67.
			int btnTop = (controlHeight - (buttonSizeCore.Height * 4 + generalGap * 3))/2;

			btnMoveToToSelectedAllCore.Location = new Point(btnLeft, btnTop);
			btnMoveToToSelectedCore.Location = new Point(btnLeft, btnTop + buttonSizeCore.Height + generalGap);
			btnMoveToToAvailabledCore.Location = new Point(btnLeft, btnTop + 2 * (buttonSizeCore.Height + generalGap));
			btnMoveToToAvailabledAllCore.Location = new Point(btnLeft, btnTop + 3 * (buttonSizeCore.Height + generalGap));
			#endregion

			this.ResumeLayout();
		}

		private void btnMoveToToSelectedAllCore_Click(object sender, System.EventArgs e)
		{
			MoveItems(Directions.ToSelected, lbAvailabledListCore.Items);
		}

		private void btnMoveToToSelectedCore_Click(object sender, System.EventArgs e)
		{
			MoveItems(Directions.ToSelected, lbAvailabledListCore.SelectedItems);
		}

		private void btnMoveToToAvailabledCore_Click(object sender, System.EventArgs e)
		{
			MoveItems(Directions.ToAvailabled, lbSelectedListCore.SelectedItems);
		}

		private void btnMoveToToAvailabledAllCore_Click(object sender, System.EventArgs e)
		{
			MoveItems(Directions.ToAvailabled, lbSelectedListCore.Items);
		}
      
		/// <summary>
		/// Items must be DataRowViews. Each item not yet on the direction's side gets its flag set
		/// to that side, then the event is raised and the handler's ItemSelected is applied to the row.
		/// </summary>
		private void MoveItems(Directions direction, ICollection items)
		{
			DataRowView[] dataRowViews = new DataRowView[items.Count];
			// An empty set returns early, so no event is raised and no changes are accepted.
			if (dataRowViews.Length == 0) return;
			// The items are copied first because setting a flag removes rows from the live Items
			// and SelectedItems collections during the loop.
			items.CopyTo(dataRowViews, 0);
			bool selected = direction == Directions.ToSelected;
			for(int i = 0; i < dataRowViews.Length ; i++)
			{
				// Items already on the target side stay where they are and raise no event.
				if(Convert.ToBoolean(dataRowViews[i].Row[selectedMemberCore]) == selected) continue;
				dataRowViews[i].Row[selectedMemberCore] = selected;
				ItemUpdatedEventArgs myargs = new ItemUpdatedEventArgs(direction, 
					dataRowViews[i].Row[displayMemberCore].ToString(), 
					selected);
				// One event is raised per item, carrying its display text and the new flag value.
				// The handler may change ItemSelected, and that value is applied to the row.
				ItemUpdated(this, myargs);
				dataRowViews[i].Row[selectedMemberCore] = myargs.ItemSelected;
			}
			dataSourceCore.AcceptChanges();
			lbAvailabledListCore.ClearSelected();
			lbSelectedListCore.ClearSelected();
			// Resets the drag state so the next Shift press does not anchor on a row that has
			// moved.
			previousIndexCore = -1;
			indexOfItemUnderMouseToDragCore = -1;
		}

		private void tbFilter_TextChanged(object sender, System.EventArgs e)
		{
			// Filtering applies only to a string display column.
			if(dataSourceCore != null && displayMemberCore != null && lbAvailabledListCore.DataSource is DataView && dataSourceCore.Columns[displayMemberCore].DataType == typeof(System.String))
			{
				// The format receives the flag column with false, as for the unfiltered view, plus
				// the display column and the typed text. Single quotes are doubled so they stay
				// literal inside the RowFilter expression.
				string filter = StringTable.ResourceText06();
				((DataView)lbAvailabledListCore.DataSource).RowFilter = string.Format(filter, selectedMemberCore, false, displayMemberCore, tbFilterCore.Text.Replace("'", "''"));
				// The filtered list has other indices, so the next Shift press does not anchor on the
				// last one.
				indexOfItemUnderMouseToDragCore = -1;
			}
		}

		private void lb_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			ListBox listBox = sender as ListBox;
                
			// Get the index of the item the mouse is below.
			previousIndexCore = (ModifierKeys & Keys.Shift) == Keys.Shift ? 
                        indexOfItemUnderMouseToDragCore == -1 || listBox != listBoxUnderMouseToDragCore ?
                        listBox.SelectedIndex : indexOfItemUnderMouseToDragCore : -1;
			listBoxUnderMouseToDragCore = listBox;

			indexOfItemUnderMouseToDragCore = listBox.IndexFromPoint(e.X, e.Y);
			if(indexOfItemUnderMouseToDragCore != -1)
			{
				// Remember the point where the mouse down occurred. The DragSize indicates
				// the size that the mouse can move before a drag event should be started.                
				Size dragSize = SystemInformation.DragSize;

				// Create a rectangle using the DragSize, with the mouse position being
				// at the center of the rectangle.
				dragBoxFromMouseDownCore = new Rectangle(new Point(e.X - (dragSize.Width / 2), 
					e.Y - (dragSize.Height / 2)), dragSize);
			} 
            else
			{
				// Reset the rectangle if the mouse is not over an item in the ListBox.
				dragBoxFromMouseDownCore = Rectangle.Empty;
			}
		}

		private void lb_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			// Reset the drag rectangle when the mouse button is raised.
			dragBoxFromMouseDownCore = Rectangle.Empty;
		}

		private void lb_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			ListBox listBox = sender as ListBox;
			if((e.Button & MouseButtons.Left) == MouseButtons.Left && dragBoxFromMouseDownCore != Rectangle.Empty )
			{
                // The drag starts only once the pointer leaves the DragSize box, so a plain click
                // never starts a drag.
                if (!dragBoxFromMouseDownCore.Contains(e.X, e.Y))
                {
                    object[] objects;
                    if (previousIndexCore == -1)
                    {
                        ArrayList dragged = new ArrayList(listBox.SelectedItems);
                        // The pressed item is added when it is not selected, so that the item
                        // under the mouse is always part of the drag.
                        if (!dragged.Contains(listBox.Items[indexOfItemUnderMouseToDragCore]))
                            dragged.Add(listBox.Items[indexOfItemUnderMouseToDragCore]);
                        objects = dragged.ToArray();
                    }
                    else
                    {
                        int maxRange = Math.Max(previousIndexCore, indexOfItemUnderMouseToDragCore);
                        int minRange = Math.Min(previousIndexCore, indexOfItemUnderMouseToDragCore);
                        // The range is inclusive. An anchor of 2 and a press at 5 drag the four
                        // items 2 to 5.
                        objects = new Object[maxRange - minRange + 1];
                        for (int i = minRange; i <= maxRange; i++)
                        {
                            objects[i - minRange] = listBox.Items[i];
                        }
                    }
                    listBox.DoDragDrop(objects,
                        DragDropEffects.Copy | DragDropEffects.Move | DragDropEffects.Link | DragDropEffects.Scroll);
                }
			}
		}

		private void lb_DragEnter(object sender, DragEventArgs e)
		{
			// Every drag is accepted as a move. Data that is not an object array is dropped in
			// DragDrop.
			e.Effect = DragDropEffects.Move;
		}

		private void lb_DragDrop(object sender, DragEventArgs e)
		{
			object[] objects = (Object[])e.Data.GetData(typeof(Object[]));
			if (objects == null) return;
			// The direction follows the target list. A drop on the selected list counts as
			// ToSelected.
			MoveItems(sender == lbSelectedListCore ? Directions.ToSelected : Directions.ToAvailabled,
				objects);
		}

		private void lb_DoubleClick(object sender, System.EventArgs e)
		{
			ListBox listBox = sender as ListBox;
			// DoubleClick carries no coordinates, so the current mouse position is mapped to the
			// list instead.
			int index = listBox.IndexFromPoint(listBox.PointToClient(System.Windows.Forms.Control.MousePosition));

			if (index != -1)
			{
				MoveItems(sender == lbAvailabledListCore ? Directions.ToSelected : Directions.ToAvailabled,
					new Object[1]{listBox.Items[index]});
			}
		}
	}
}
