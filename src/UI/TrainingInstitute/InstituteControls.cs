/*
 * Builds the default-style buttons, labels, grids and page settings that the institute pages
 * share, and binds a grid to a list with per-column visibility and headers. CreateGrid returns a
 * read-only, single-selection grid in which the user cannot add or delete rows. Callers such as
 * FrmManageStudent turn ReadOnly off afterwards where editing is wanted. BindGrid sets the data
 * source before applying the column specs, because the specs can only find columns that binding
 * has generated.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace LanriLor.UI.TrainingInstitute
{
    /// <summary>
    /// 机构端新页面共用的控件（系统默认样式，同提交作业页）
    /// </summary>
    internal static class InstituteControls
    {
        /// <summary>
        /// 90×23 的按钮
        /// </summary>
        public static Button CreateButton(string name, string text, int left, int top, EventHandler click)
        {
            Button button = new Button();
            button.Location = new Point(left, top);
            button.Name = name;
            button.Size = new Size(90, 23);
            button.Text = text;
            button.UseVisualStyleBackColor = true;
            // The handler is attached here, so callers pass it in instead of wiring Click
            // themselves.
            button.Click += click;
            return button;
        }

        /// <summary>
        /// 标签
        /// </summary>
        public static Label CreateLabel(string name, string text, int left, int top)
        {
            Label label = new Label();
            label.AutoSize = true;
            label.Location = new Point(left, top);
            label.Name = name;
            label.Text = text;
            return label;
        }

        /// <summary>
        /// 单选一行的只读表格（列由绑定的数据生成）
        /// </summary>
        public static DataGridView CreateGrid(string name, int left, int top, int width, int height)
        {
            DataGridView grid = new DataGridView();
            grid.AllowUserToAddRows = false;
            grid.AllowUserToDeleteRows = false;
            grid.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            grid.Location = new Point(left, top);
            grid.MultiSelect = false;
            grid.Name = name;
            grid.ReadOnly = true;
            grid.RowTemplate.Height = 23;
            grid.Size = new Size(width, height);
            return grid;
        }

        /// <summary>
        /// 绑定表格并设置列：columns 为“属性名=列标题”，标题为空的列隐藏。
        /// Mono 在表格显示时会重新生成列，所以每次绑定完成后重设。
        /// </summary>
        public static void BindGrid(DataGridView grid, BindingSource bindingSource, object list, params string[] columns)
        {
            bindingSource.DataSource = list;
            grid.DataSource = bindingSource;
            SetColumns(grid, columns);
            // The lambda captures the grid and the specs, so every completed binding reapplies the
            // same specs.
            grid.DataBindingComplete += (sender, e) => SetColumns(grid, columns);
        }

        private static void SetColumns(DataGridView grid, string[] columns)
        {
            foreach (string column in columns)
            {
                // Example: "Tel=手机号" gives the name Tel and the header 手机号, while "StudentId="
                // gives an empty header that hides the column. A spec with no '=' has no second
                // element, and indexing it throws.
                string[] nameAndHeader = column.Split('=');
                DataGridViewColumn gridColumn = grid.Columns[nameAndHeader[0]];
                // Specs that name a column the grid lacks are skipped. Generated columns that no
                // spec names keep their default settings.
                if (gridColumn == null)
                {
                    continue;
                }
                gridColumn.Visible = nameAndHeader[1] != string.Empty;
                gridColumn.HeaderText = nameAndHeader[1];
            }
        }

        /// <summary>
        /// 机构端页面的大小与名称
        /// </summary>
        public static void InitPage(Form form, string name, string text)
        {
            // Sets font-based scaling at 6×12 and an 800×550 client area for every institute page.
            form.AutoScaleDimensions = new SizeF(6F, 12F);
            form.AutoScaleMode = AutoScaleMode.Font;
            form.ClientSize = new Size(800, 550);
            form.Name = name;
            form.Text = text;
        }
    }
}
