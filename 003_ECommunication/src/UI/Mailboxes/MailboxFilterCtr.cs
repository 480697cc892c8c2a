/*
 * The control builds a two-level checkbox tree: one node per insurer, keyed by HICCode, and under
 * it one node per mailbox, keyed by MailboxID. It converts the check states to and from an array
 * of mailbox filters. The fill, the filter setter and the check handler share the _inUpdate flag,
 * so programmatic check changes neither cascade nor raise FilterChanged; only a check made by the
 * user does.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using ECommunication.Mailboxes;

namespace ECommunication.UI.Mailboxes
{
    /// <summary>
    /// Strom schranek k filtrovani zprav: pojistovna a pod ni jeji schranky, zaskrtnute se zobrazi.
    /// Jsou-li zaskrtnute vsechny, filtr schranky neomezuje (null).
    /// </summary>
    internal class MailboxFilterCtr : UserControl
    {
        internal readonly TreeView tvMailboxes = new TreeView { Dock = DockStyle.Fill, CheckBoxes = true, HideSelection = false };
        /// <summary>
        /// This flag is set while the code itself changes check states, so that AfterCheck ignores
        /// those changes.
        /// </summary>
        private bool _inUpdate;

        public event EventHandler FilterChanged;

        public MailboxFilterCtr()
        {
            tvMailboxes.AfterCheck += tvMailboxes_AfterCheck;
            Controls.Add(tvMailboxes);
        }

        public void FillTreeView(IMailboxRecord[] mailboxes)
        {
            _inUpdate = true;
            try
            {
                tvMailboxes.BeginUpdate();
                tvMailboxes.Nodes.Clear();
                foreach (IMailboxRecord mailbox in mailboxes ?? new IMailboxRecord[0])
                {
                    // A null HICCode is keyed as the empty string, so such mailboxes share one
                    // insurer node; a missing key returns null and the node is created.
                    TreeNode hicNode = tvMailboxes.Nodes[mailbox.HICCode ?? string.Empty];
                    if (hicNode == null)
                    {
                        hicNode = tvMailboxes.Nodes.Add(mailbox.HICCode ?? string.Empty, mailbox.HICCode + " " + ApplicationSettings.GetDefaultNameForHic(mailbox.HICCode));
                        // New insurer and mailbox nodes start checked, so a freshly filled tree
                        // means no filtering.
                        hicNode.Checked = true;
                    }
                    // A mailbox without a name is shown by its ID.
                    TreeNode node = hicNode.Nodes.Add(mailbox.MailboxID, string.IsNullOrEmpty(mailbox.Name) ? mailbox.MailboxID : mailbox.Name);
                    node.Tag = mailbox;
                    node.Checked = true;
                }
                tvMailboxes.ExpandAll();
                tvMailboxes.EndUpdate();
            }
            finally
            {
                _inUpdate = false;
            }
        }

        public IMailboxFilter[] GetMailboxFilters()
        {
            List<IMailboxFilter> filters = new List<IMailboxFilter>();
            // Only mailbox nodes are read. For example, with three mailboxes all checked the
            // result is null, with one unchecked it is an array of two filters, and an empty tree
            // also gives null.
            bool all = true;
            foreach (TreeNode hicNode in tvMailboxes.Nodes)
                foreach (TreeNode node in hicNode.Nodes)
                {
                    if (node.Checked)
                        filters.Add(new MailboxFilterObj { MailboxID = node.Name, HICCode = hicNode.Name });
                    else
                        all = false;
                }
            return all ? null : filters.ToArray();
        }

        public void SetMailboxFilters(IMailboxFilter[] filters)
        {
            _inUpdate = true;
            try
            {
                foreach (TreeNode hicNode in tvMailboxes.Nodes)
                {
                    bool anyChecked = false;
                    foreach (TreeNode node in hicNode.Nodes)
                    {
                        // Null or empty filters check everything. Otherwise a node is checked when
                        // some filter matches it, and a filter's empty MailboxID or HICCode acts
                        // as a wildcard; for example, {HICCode "111", MailboxID empty} checks
                        // every mailbox under 111.
                        node.Checked = filters == null || filters.Length == 0 || Array.Exists(filters, f =>
                            (string.IsNullOrEmpty(f.MailboxID) || f.MailboxID == node.Name) && (string.IsNullOrEmpty(f.HICCode) || f.HICCode == hicNode.Name));
                        anyChecked |= node.Checked;
                    }
                    // An insurer node is checked when at least one of its mailboxes is.
                    hicNode.Checked = anyChecked;
                }
            }
            finally
            {
                _inUpdate = false;
            }
        }

        private void tvMailboxes_AfterCheck(object sender, TreeViewEventArgs e)
        {
            // Setting the children's Checked below raises AfterCheck again, and this guard stops
            // that from recursing or firing extra events.
            if (_inUpdate)
                return;
            _inUpdate = true;
            try
            {
                // Pojistovna zaskrtne nebo odskrtne vsechny sve schranky.
                foreach (TreeNode node in e.Node.Nodes)
                    node.Checked = e.Node.Checked;
            }
            finally
            {
                _inUpdate = false;
            }
            // The event is raised once per user check, after the cascade, for both insurer and
            // mailbox nodes.
            if (FilterChanged != null)
                FilterChanged(this, EventArgs.Empty);
        }
    }
}
