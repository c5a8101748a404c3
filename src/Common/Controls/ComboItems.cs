using System;
using System.Windows.Forms;

namespace TortaVo.RENRONIX.Common.Controls
{
    /// <summary>
    /// Pop-up list picker. The caller sets DataSource, DisplayMember and ValueMember, shows it
    /// with ShowDialog, and on DialogResult.OK reads SelectText and SelectValue. Closing the
    /// window without touching an item gives Cancel. The form is only hidden, so it can be
    /// shown again.
    /// </summary>
    public partial class ComboItems : Form
    {
        private string selectText = "";
        private object selectValue = null;

        public ComboItems()
        {
            InitializeComponent();
        }

        // A closed dialog lets go of its owner here, not in the collector's finalizer (see BaseForm).
        protected override void OnHandleDestroyed(EventArgs e)
        {
            base.OnHandleDestroyed(e);
            if (!RecreatingHandle)
            {
                Owner = null;
            }
        }

        public object DataSource
        {
            get { return lstItems.DataSource; }
            set { lstItems.DataSource = value; }
        }

        public string DisplayMember
        {
            get { return lstItems.DisplayMember; }
            set { lstItems.DisplayMember = value; }
        }

        public string ValueMember
        {
            get { return lstItems.ValueMember; }
            set { lstItems.ValueMember = value; }
        }

        /// <summary>
        /// Display text of the item picked last.
        /// </summary>
        public string SelectText
        {
            get { return selectText; }
        }

        /// <summary>
        /// ValueMember value of the item picked last.
        /// </summary>
        public object SelectValue
        {
            get { return selectValue; }
        }

        protected override void OnVisibleChanged(EventArgs e)
        {
            // Each showing starts with no result, so closing the window gives Cancel (Mono keeps
            // the OK of the previous showing otherwise).
            if (Visible)
                DialogResult = DialogResult.None;
            base.OnVisibleChanged(e);
        }

        private void lstItems_MouseClick(object sender, MouseEventArgs e)
        {
            // Only a touch on an item picks it; the empty space under the items does nothing.
            int index = lstItems.IndexFromPoint(e.Location);
            if (index == ListBox.NoMatches)
                return;
            lstItems.SelectedIndex = index;
            selectText = lstItems.GetItemText(lstItems.SelectedItem);
            selectValue = lstItems.SelectedValue;
            DialogResult = DialogResult.OK;
        }
    }
}
