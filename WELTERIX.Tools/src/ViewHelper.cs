/*
 * Builds a DataTable from CLR types by reflection: AddColums adds one column per public property,
 * AddRow copies an object's values into a new row with null stored as DBNull, and
 * RemoveEmptyColumns drops columns holding only nulls. AddColums has to run before AddRow, because
 * AddRow fills only columns that already exist under the property's name.
 */
using System;
using System.Data;
using System.Linq;
using System.Reflection;

namespace WELTERIX.Tools
{
    public static class ViewHelper
    {
        public static DataTable AddColums(this DataTable dt, Type type) {
            var props = type.GetProperties();
            foreach(var prop in props)
            {
                var ptype = prop.PropertyType;

                // if base class is abstract skip
                if (prop.DeclaringType.IsAbstract)
                    continue;

                var ptype_underlying = ptype;
                // Nullable<T> cannot be a DataColumn type, so the inner type is picked by
                // substring match on the full name; for example, Nullable<Int32> becomes an Int32
                // column. Any other Nullable, such as Nullable<Decimal>, throws.
                if(ptype.Name.Contains("Nullable")) {
                    if(ptype.FullName.Contains("Double")) {
                        ptype_underlying = typeof(System.Double);
                    }
                    else if(ptype.FullName.Contains("Int32")) {
                        ptype_underlying = typeof(System.Int32);
                    }
                    else if(ptype.FullName.Contains("DateTime")) {
                        ptype_underlying = typeof(System.DateTime);
                    }
                    else if(ptype.FullName.Contains("String")) {
                        ptype_underlying = typeof(System.String);
                    }
                    else if(ptype.FullName.Contains("Boolean")) {
                        ptype_underlying = typeof(System.Boolean);
                    }
                    else {
                        throw new NotSupportedException(string.Format("DataSet does not support System.Nullable<> (Property Type=[{0}])", ptype.FullName));
                    }
                }


                // The column takes the property's name, which is how AddRow later finds it.
                dt.Columns.Add(prop.Name, ptype_underlying);
            }
            return dt;
        }

        public static DataTable AddRow(this DataTable dt, object obj) {
            
            var props = obj.GetType().GetProperties();
            var row = dt.NewRow();
            foreach(var prop in props) {
                // Properties with no same-named column are skipped, so obj need not be of the type
                // passed to AddColums.
                if(row.Table.Columns.Contains(prop.Name)) {
                    var val = prop.GetValue(obj, null);
                    if(val != null)
                    {
                        row[prop.Name] = val;

                    }
                    else
                    {
                        row[prop.Name] = System.DBNull.Value;
                    }
                }
            }
            dt.Rows.Add(row);
            return dt;
        }

        public static void RemoveEmptyColumns( this DataTable dt )
        {
            if ( dt == null )
                return;

            // Columns are walked from last to first so that RemoveAt does not shift indexes still
            // to be visited; a table with no rows loses every column.
            for ( var column = dt.Columns.Count - 1; column >= 0; column-- )
            {
                var HasContents = false;

                for ( var row = 0; row < dt.Rows.Count; row++ )
                {
                    if ( !dt.Rows[row].IsNull( column ) )
                    {
                        HasContents = true;

                        break;
                    }
                }

                if ( !HasContents )
                    dt.Columns.RemoveAt( column );
            }
        }

    }
}
