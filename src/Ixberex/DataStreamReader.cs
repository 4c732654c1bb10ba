using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;

namespace Ixberex
{
    /// <summary>
    /// Reads a table file: tab-separated UTF-8 text whose first line holds the column names and
    /// each later non-empty line one data row. Rows are read in file order, field by field:
    /// MoreFieldOnRow gives the column position of the next field (or -1 at the end of the row,
    /// which also moves on to the next row), and one Read call then reads that field. A field that
    /// is not read is skipped by the next MoreFieldOnRow. An empty or missing cell reads as the
    /// type's default (0, false, empty string).
    /// </summary>
    public class DataStreamReader
    {
        private string[] m_Header;
        private List<string[]> m_Rows = new List<string[]>();

        private int m_RowIndex;
        private int m_NextField;
        private int m_CurrentField = -1;

        public DataStreamReader(byte[] data)
        {
            string text = Decode(data);
            string[] lines = text.Split('\n');

            bool hasHeader = false;
            for (int i = 0; i < lines.Length; i++)
            {
                string line = lines[i].TrimEnd('\r');
                if (!hasHeader)
                {
                    if (line.Trim().Length == 0)
                    {
                        continue;
                    }

                    m_Header = line.Split('\t');
                    for (int c = 0; c < m_Header.Length; c++)
                    {
                        m_Header[c] = m_Header[c].Trim();
                    }
                    hasHeader = true;
                    continue;
                }

                if (line.Trim().Length == 0)
                {
                    continue;
                }

                m_Rows.Add(line.Split('\t'));
            }

            if (m_Header == null)
            {
                m_Header = new string[0];
            }
        }

        public int GetRowCount()
        {
            return m_Rows.Count;
        }

        /// <summary>
        /// One entry per file column: the row class's number for that column name, or -1 when the
        /// row class does not know the column.
        /// </summary>
        public int[] GetFieldIndex(Dictionary<string, int> fieldIndex)
        {
            int[] result = new int[m_Header.Length];
            for (int i = 0; i < m_Header.Length; i++)
            {
                int index;
                if (fieldIndex != null && fieldIndex.TryGetValue(m_Header[i], out index))
                {
                    result[i] = index;
                }
                else
                {
                    result[i] = -1;
                }
            }
            return result;
        }

        /// <summary>
        /// The column position of the next field of the current row, or -1 when the row has no
        /// more fields; after -1 the next call starts on the following row.
        /// </summary>
        public int MoreFieldOnRow()
        {
            if (m_RowIndex >= m_Rows.Count)
            {
                m_CurrentField = -1;
                return -1;
            }

            if (m_NextField >= m_Header.Length)
            {
                m_RowIndex++;
                m_NextField = 0;
                m_CurrentField = -1;
                return -1;
            }

            m_CurrentField = m_NextField;
            m_NextField++;
            return m_CurrentField;
        }

        public string ReadString()
        {
            string cell = CurrentCell();
            return cell ?? string.Empty;
        }

        public int ReadInt()
        {
            string cell = CurrentCell();
            if (string.IsNullOrEmpty(cell))
            {
                return 0;
            }

            cell = cell.Trim();
            if (cell.Length == 0)
            {
                return 0;
            }

            int value;
            if (int.TryParse(cell, NumberStyles.Integer, CultureInfo.InvariantCulture, out value))
            {
                return value;
            }

            float floatValue;
            if (float.TryParse(cell, NumberStyles.Float, CultureInfo.InvariantCulture, out floatValue))
            {
                return (int)floatValue;
            }

            Log.w(string.Format("DataStreamReader: \"{0}\" in column {1} is not an int.", cell, ColumnName()));
            return 0;
        }

        public float ReadFloat()
        {
            string cell = CurrentCell();
            if (string.IsNullOrEmpty(cell))
            {
                return 0f;
            }

            cell = cell.Trim();
            if (cell.Length == 0)
            {
                return 0f;
            }

            float value;
            if (float.TryParse(cell, NumberStyles.Float, CultureInfo.InvariantCulture, out value))
            {
                return value;
            }

            Log.w(string.Format("DataStreamReader: \"{0}\" in column {1} is not a number.", cell, ColumnName()));
            return 0f;
        }

        /// <summary>
        /// "1", "true" and "yes" (any case) read as true; any other value, and an empty cell, as
        /// false.
        /// </summary>
        public bool ReadBool()
        {
            string cell = CurrentCell();
            if (string.IsNullOrEmpty(cell))
            {
                return false;
            }

            cell = cell.Trim();
            if (cell == "1")
            {
                return true;
            }

            return string.Equals(cell, "true", StringComparison.OrdinalIgnoreCase)
                || string.Equals(cell, "yes", StringComparison.OrdinalIgnoreCase);
        }

        private string CurrentCell()
        {
            if (m_CurrentField < 0 || m_RowIndex >= m_Rows.Count)
            {
                return null;
            }

            string[] row = m_Rows[m_RowIndex];
            if (m_CurrentField >= row.Length)
            {
                return null;
            }

            return row[m_CurrentField];
        }

        private string ColumnName()
        {
            if (m_CurrentField < 0 || m_CurrentField >= m_Header.Length)
            {
                return "?";
            }
            return m_Header[m_CurrentField];
        }

        private static string Decode(byte[] data)
        {
            if (data == null || data.Length == 0)
            {
                return string.Empty;
            }

            int offset = 0;
            if (data.Length >= 3 && data[0] == 0xEF && data[1] == 0xBB && data[2] == 0xBF)
            {
                offset = 3;
            }

            return Encoding.UTF8.GetString(data, offset, data.Length - offset);
        }
    }
}
