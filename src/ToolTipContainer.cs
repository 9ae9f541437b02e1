/*
 * Keeps one ToolTip bound to one control and updates it only when the text actually changes; null
 * or empty text removes the tip instead of showing a blank one.
 */
using System;
using System.Windows.Forms;

namespace norrora
{
    class ToolTipContainer
    {
        private String _toolTipText;
        private Control _control;
        private ToolTip _toolTip = new ToolTip();

        public ToolTipContainer(Control control)
        {
            _control = control;            
        }

        private bool IsDiff(string s1, string s2)
        {
            if (s1 == null && s2 != null)
            {
                return true;
            }
            if (s1 != null && s2 == null)
            {
                return true;
            }
            if (s1 == s2)
            {
                return false;
            }
            // Reached only with two non-null strings that differ under ==; CompareTo is
            // culture-sensitive, so strings that compare equal in the current culture still count
            // as unchanged.
            return s1.CompareTo(s2) == 0 ? false : true;
        }

        public void SetText(String text)
        {
            if (IsDiff(_toolTipText, text) == true)
            {
                _toolTipText = text;
                if (_toolTipText == null)
                {
                    _toolTip.RemoveAll();
                    return;
                }
                if (_toolTipText.Length == 0)
                {
                    _toolTip.RemoveAll();
                    return;
                }

                _toolTip.SetToolTip(_control, _toolTipText);
                // 32767 ms, so the tip stays visible for about 33 seconds.
                _toolTip.AutoPopDelay = Int16.MaxValue;
            }
        }
    }
}
