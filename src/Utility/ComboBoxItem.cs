/*
 * Pairs an integer value with display text for list controls.
 */
namespace LanriLor.Utility
{
    /// <summary>
    /// 下拉框、列表框的一项：值与显示文字。
    /// </summary>
    public class ComboBoxItem
    {
        public int Value { get; set; }
        public string Text { get; set; }

        public ComboBoxItem()
        {
        }

        public ComboBoxItem(int value, string text)
        {
            Value = value;
            Text = text;
        }

        /// <summary>
        /// Controls that show items through ToString display Text, while code reads Value back from
        /// the selected item.
        /// </summary>
        public override string ToString()
        {
            return Text;
        }
    }
}
