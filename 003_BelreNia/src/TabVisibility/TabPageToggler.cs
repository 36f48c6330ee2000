/*
 * Shows and hides the tab pages of one TabControl by rebuilding its page collection from a list
 * captured in the constructor. Hidden pages stay in that list, so a page shown again returns to
 * its original position among the visible pages.
 */
using System.Windows.Forms;

namespace TabVisibility
{
    internal class TabPageToggler
    {
        private class TabPageState
        {
            public TabPage Page;
            public bool Visible;
            public TabPageState(TabPage page, bool shouldShow)
            {
                this.Page = page;
                this.Visible = shouldShow;
            }
        }

        private TabPageState[] mPages;
        private TabControl mTabControl;

        #region Constructor

        /// <summary>
        /// Only pages present at this point are tracked, and all start marked visible; a page added
        /// to the control later is dropped by the next rebuild.
        /// </summary>
        public TabPageToggler(TabControl targetTabControl)
        {
            this.mTabControl = targetTabControl;

            // 表示非表示を制御するタブページ情報の定義
            this.mPages = new TabPageState[this.mTabControl.TabCount];
            for (var idx = 0; idx < this.mTabControl.TabCount; idx++)
            {
                this.mPages[idx] = new TabPageState(this.mTabControl.TabPages[idx], true);
            }
        }
        #endregion


        #region Method

        /// <summary>
        /// タブページの表示非表示を切り替える
        /// </summary>
        /// <param name="targetIndex">タブページのインデックス</param>
        /// <param name="shouldShow">true:表示 false:非表示</param>
        public void SetTabVisible(int targetIndex, bool shouldShow)
        {
            // targetIndex is the page's position at construction, not its current tab index, and
            // it must be within that range or the array access throws.
            if (this.mPages[targetIndex].Visible == shouldShow)
            {
                //  変更の必要なし
                return;
            }

            // 表示非表示の状態を更新
            this.mPages[targetIndex].Visible = shouldShow;

            // タブページの追加または削除を行う
            this.UpdateTabPage();
        }


        /// <summary>
        /// タブページの追加または削除を行う
        /// </summary>
        private void UpdateTabPage()
        {
            this.mTabControl.SuspendLayout();
            // Clear only detaches the pages; the TabPage objects stay referenced in mPages and are
            // added back in their original order, with layout suspended around the loop.
            this.mTabControl.TabPages.Clear();

            for (var idx = 0; idx < this.mPages.Length; idx++)
            {
                if (this.mPages[idx].Visible)
                {
                    this.mTabControl.TabPages.Add(this.mPages[idx].Page);
                }
            }
            this.mTabControl.ResumeLayout();
        }
        #endregion
    }
}
