/*
 * Hosts one view at a time in a content panel under a tool strip, whose drop-down lists the views
 * by display name. Selecting a view, in code or from the drop-down, swaps the hosted control and
 * moves the views' menu items on the tool strip. It then relabels the drop-down, refreshes its
 * check marks and raises SelectedViewChanged. The drop-down list is rebuilt when a collection is
 * assigned and whenever that collection reports an added view.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Cohiba.Core.UI;
using RalnoVan.UI.Models;

namespace RalnoVan.UI
{
    public class SelectableViewPanel : UserControl
    {
        private System.Windows.Forms.Panel contentPanel;
        private System.Windows.Forms.ToolStrip toolStrip;
        private System.Windows.Forms.ToolStripButton closeButton;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripDropDownButton currentViewLabel;
        private System.ComponentModel.IContainer components = null;

        private ViewCollection _views = null;

        public SelectableViewPanel()
        {
            InitializeComponent();
        }

        public ViewCollection Views
        {
            get { return _views; }
            set
            {
                // A null value is ignored and the previous collection stays in place.
                if (null != value)
                {
                    _views = value;
                    this.UpdateDropDownList();
                    // Subscribes only after the list is built, so each later addition triggers a
                    // rebuild through AddedNewView.
                    _views.AddedView += new EventHandler<System.ComponentModel.AddingNewEventArgs>(AddedNewView);
                 }
            }
        }

	    public IChanalyzerView SelectedView
	    {
		    get 
            {
                // The selected view is the first control in the content panel, so the selection
                // state lives in the panel itself. The result is null when the panel is empty or
                // when that control is not an IChanalyzerView.
                if( contentPanel.Controls.Count > 0 ) 
                {
                    return contentPanel.Controls[0] as IChanalyzerView;
                } else 
                {
                    return null;
                }
            }
		    set
		    {
                // Values that are not Controls, including null, leave the panel unchanged.
                Control control = value as Control;
                if( control != null )
                {
                    // Removes the outgoing view's tool strip items before its control is cleared.
                    // The strip then holds only the fixed items plus the incoming view's items.
                    if( this.SelectedView != null )
                    {
                        // remove all the controls that the existing view has added to the toolstrip
                        foreach( ToolStripItem item in this.SelectedView.MenuItems )
                        {
                            toolStrip.Items.Remove( item );
                        }
                    }

                    contentPanel.Controls.Clear();
                    contentPanel.Controls.Add( control );
                    control.Dock = DockStyle.Fill;

                    toolStrip.Items.AddRange( value.MenuItems );
                    currentViewLabel.Text = value.DisplayedName;

                    // Runs after the label text is set, because the check marks are computed by
                    // comparing entry text with that label.
                    this.UpdateDropDownChecks();
                    this.OnSelectedViewChanged( value );
                }
		    }
	    }

        public event EventHandler<SelectedViewEventArgs> SelectedViewChanged;

        public event EventHandler<EventArgs> ViewPanelClosed;

        public bool EnableClose
        {
            get { return closeButton.Visible; }
            set { closeButton.Visible = value; }
        }

        private void UpdateDropDownChecks()
        {
            foreach( ToolStripItem item in currentViewLabel.DropDownItems )
            {
                ToolStripMenuItem menuItem = item as ToolStripMenuItem;
                if( null != menuItem )
                {
                    // Every entry whose text equals the label is checked, so views that share a
                    // display name are all checked.
                    menuItem.Checked = menuItem.Text.Equals( currentViewLabel.Text );
                }
            }
        }

        private void UpdateDropDownList()
        {
            // Entries are plain text items. Clicking one is resolved back to a view by matching
            // its text against DisplayedName.
            currentViewLabel.DropDownItems.Clear();
            foreach( IChanalyzerView view in _views )
            {
                currentViewLabel.DropDownItems.Add( view.DisplayedName );
            }
            UpdateDropDownChecks();
        }

        private void OnSelectedViewChanged( IChanalyzerView view )
	    {
            if( SelectedViewChanged != null )
            {
                SelectedViewChanged( this, new SelectedViewEventArgs( view ) );
		    }
	    }

        private void OnViewPanelClosed()
        {
            if( this.ViewPanelClosed != null )
            {
                this.ViewPanelClosed( this, new EventArgs() );
            }
        }

        private void AddedNewView( object sender, System.ComponentModel.AddingNewEventArgs e )
        {
            IChanalyzerView view = e.NewObject as IChanalyzerView;
            if( null != view )
            {
                // An added view whose display name matches the shown view's name replaces the
                // shown view.
                if( (null != this.SelectedView) &&
                    view.DisplayedName == this.SelectedView.DisplayedName )
                {
                    this.SelectedView = view;
                }
                this.UpdateDropDownList();
            }
        }

        private void currentViewLabel_DropDownItemClicked( object sender, ToolStripItemClickedEventArgs e )
        {
            // Looks up a view whose DisplayedName equals the clicked entry's text. If nothing
            // matches, the selection stays as it is.
            IChanalyzerView currentView = Views.Find( delegate( IChanalyzerView view )
            {
                return view.DisplayedName.Equals( e.ClickedItem.Text );
            } );
            if( null != currentView )
            {
                this.SelectedView = currentView;
            }
        }

        private void closeButton_Click( object sender, EventArgs e )
        {
            // The panel only raises the event here and does nothing else itself.
            this.OnViewPanelClosed();
        }

        protected override void Dispose( bool disposing )
        {
            if( disposing && (components != null) )
            {
                components.Dispose();
            }
            base.Dispose( disposing );
        }

        /// <summary>
        /// Designer layout: the content panel fills the area below the 25-pixel-high tool strip,
        /// and the close button is right-aligned.
        /// </summary>
        private void InitializeComponent()
        {
            this.contentPanel = new System.Windows.Forms.Panel();
            this.toolStrip = new System.Windows.Forms.ToolStrip();
            this.closeButton = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.currentViewLabel = new System.Windows.Forms.ToolStripDropDownButton();
            this.toolStrip.SuspendLayout();
            this.SuspendLayout();
            // 
            // contentPanel
            // 
            this.contentPanel.BackColor = System.Drawing.Color.FromArgb(36, 36, 36);
            this.contentPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.contentPanel.Location = new System.Drawing.Point(0, 25);
            this.contentPanel.Name = "contentPanel";
            this.contentPanel.Size = new System.Drawing.Size(602, 130);
            this.contentPanel.TabIndex = 1;
            // 
            // toolStrip
            // 
            this.toolStrip.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.toolStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
                this.currentViewLabel,
                this.closeButton,
                this.toolStripSeparator1});
            this.toolStrip.Location = new System.Drawing.Point(0, 0);
            this.toolStrip.Name = "toolStrip";
            this.toolStrip.Size = new System.Drawing.Size(602, 25);
            this.toolStrip.TabIndex = 0;
            this.toolStrip.Text = "toolStrip1";
            // 
            // closeButton
            // 
            this.closeButton.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.closeButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.closeButton.Image = global::Ralnovan.UI.Properties.Resources.x_icon2;
            this.closeButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.closeButton.Name = "closeButton";
            this.closeButton.Size = new System.Drawing.Size(23, 22);
            this.closeButton.Text = "Close View";
            this.closeButton.Click += new System.EventHandler(this.closeButton_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(6, 25);
            // 
            // currentViewLabel
            // 
            this.currentViewLabel.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.currentViewLabel.Name = "currentViewLabel";
            this.currentViewLabel.Size = new System.Drawing.Size(74, 22);
            this.currentViewLabel.Text = "Select View";
            this.currentViewLabel.DropDownItemClicked += new System.Windows.Forms.ToolStripItemClickedEventHandler(this.currentViewLabel_DropDownItemClicked);
            // 
            // SelectableViewPanel
            // 
            this.BackColor = System.Drawing.Color.FromArgb(36, 36, 36);
            this.Controls.Add(this.contentPanel);
            this.Controls.Add(this.toolStrip);
            this.Margin = new System.Windows.Forms.Padding(0);
            this.Name = "SelectableViewPanel";
            this.Size = new System.Drawing.Size(602, 155);
            this.toolStrip.ResumeLayout(false);
            this.toolStrip.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }   // end of SelectableViewPanel class
}
