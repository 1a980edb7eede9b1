/*
 * Attribute for a property that describes the grid column to create for it: the column class in
 * ColumnType plus settings for sizing, order, header, tooltip, read-only state, check-box values
 * and list binding. It only stores these values; nothing in it creates or configures a column. At
 * most one may be placed on a property.
 */
using System;
using System.Windows.Forms;

namespace CylaNor.SDK.Windows.Forms
{

    [AttributeUsage(AttributeTargets.Property, AllowMultiple = false)]
    public class DataGridViewColumnGeneratorAttribute : Attribute
    {
        private DataGridViewAutoSizeColumnMode m_autoSizeMode;
        private Type m_columnType;
        private object m_dataSource;
        private int m_displayIndex;
        private string m_displayMember;
        private object m_falseValue;
        private float m_fillWeight;
        /// <summary>
        /// Header and tooltip start as empty strings rather than null.
        /// </summary>
        private string m_headerText = "";
        private object m_indeterminateValue;
        /// <summary>
        /// Defaults to 5, while the other numeric settings start at 0.
        /// </summary>
        private int m_minimumWidth = 5;
        private bool m_readOnly;
        /// <summary>
        /// Starts at NotSet, the zero value, like AutoSizeMode.
        /// </summary>
        private DataGridViewTriState m_resizable;
        private string m_toolTipText = "";
        private object m_trueValue;
        private string m_valueMember;
        private int m_width;

        /// <summary>
        /// ColumnType is the only required value; the rest are set as named arguments, for example
        /// typeof(DataGridViewCheckBoxColumn) with HeaderText and Width.
        /// </summary>
        public DataGridViewColumnGeneratorAttribute(Type ColumnType)
        {
            this.ColumnType = ColumnType;
        }

        public DataGridViewAutoSizeColumnMode AutoSizeMode
        {
            get { return m_autoSizeMode; }
            set { m_autoSizeMode = value; }
        }

        public Type ColumnType
        {
            get { return m_columnType; }
            set { m_columnType = value; }
        }

        /// <summary>
        /// DataSource, DisplayMember and ValueMember mirror the list-binding properties of the same
        /// names on a combo-box column.
        /// </summary>
        public object DataSource
        {
            get { return m_dataSource; }
            set { m_dataSource = value; }
        }

        public int DisplayIndex
        {
            get { return m_displayIndex; }
            set { m_displayIndex = value; }
        }

        public string DisplayMember
        {
            get { return m_displayMember; }
            set { m_displayMember = value; }
        }

        /// <summary>
        /// FalseValue, TrueValue and IndeterminateValue mirror the check-box column properties of
        /// the same names.
        /// </summary>
        public object FalseValue
        {
            get { return m_falseValue; }
            set { m_falseValue = value; }
        }

        public float FillWeight
        {
            get { return m_fillWeight; }
            set { m_fillWeight = value; }
        }

        public string HeaderText
        {
            get { return m_headerText; }
            set { m_headerText = value; }
        }

        public object IndeterminateValue
        {
            get { return m_indeterminateValue; }
            set { m_indeterminateValue = value; }
        }

        public int MinimumWidth
        {
            get { return m_minimumWidth; }
            set { m_minimumWidth = value; }
        }

        public bool ReadOnly
        {
            get { return m_readOnly; }
            set { m_readOnly = value; }
        }

        public DataGridViewTriState Resizable
        {
            get { return m_resizable; }
            set { m_resizable = value; }
        }

        public string ToolTipText
        {
            get { return m_toolTipText; }
            set { m_toolTipText = value; }
        }

        public object TrueValue
        {
            get { return m_trueValue; }
            set { m_trueValue = value; }
        }

        public string ValueMember
        {
            get { return m_valueMember; }
            set { m_valueMember = value; }
        }

        public int Width
        {
            get { return m_width; }
            set { m_width = value; }
        }
    }
}
