using System;
using System.Collections.Generic;
using System.Configuration;
using MySql.Data.MySqlClient;

namespace GartaTec
{
    /// <summary>
    /// The panel's database access: one MySQL connection per instance, on the "GartaTec" connection
    /// string of Web.config. Table and column names are quoted, values go in as parameters.
    /// </summary>
    public class dbinterface
    {
        // servers
        public static string _s_tableName = "servers";
        public static string _s_pkColname = "ID";
        public static string _s_snColname = "value";
        public static string _s_maintColname = "maint";
        public static string _s_sdefColname = "sdef";
        public static string _s_cfgColname = "cfg";
        public static string _s_ftpUsernameColname = "ftpuser";
        public static string _s_ftpPasswordColname = "ftppass";
        // server definitions
        public static string _sdef_tableName = "serverdefs";
        public static string _sdef_pkColname = "ID";
        public static string _sdef_snColName = "name";
        public static string _sdef_typeColName = "type";
        // game configs
        public static string _cfg_tableName = "configs";
        public static string _cfg_pkColname = "ID";
        public static string _cfg_snColname = "name";
        public static string _cfg_sdefColname = "sdef";
        public static string _cfg_typeColname = "type";
        // definitions a server of a definition may move to
        public static string _cat_tableName = "categories";
        public static string _cat_pkColname = "ID";
        public static string _cat_sdefColname = "sdef";
        // game services (routes)
        public static string _gs_tableName = "gameservices";
        public static string _gs_pkColname = "ID";
        public static string _gs_routeColname = "route";
        public static string _tickets_tablename = "tickets";
        // users
        public static string _userTable_name = "users";
        public static string _userTable_pkName = "user_id";
        public static string _userTable_usernameColname = "username";
        public static string _userTable_admincolname = "admin";
        // settings
        public static string _setting_table_name = "panelsettings";
        public static string _setting_table_pkname = "name";
        public static string _serverDef_colname = "value";
        public static string _setting_mmcolname = "maintmode";

        private MySqlConnection conn;

        public dbinterface()
        {
            conn = new MySqlConnection(ConfigurationManager.ConnectionStrings["GartaTec"].ConnectionString);
            conn.Open();
        }

        private static string q(string name)
        {
            return "`" + name.Replace("`", "``") + "`";
        }

        private MySqlCommand command(string sql, params object[] values)
        {
            MySqlCommand cmd = new MySqlCommand(sql, conn);
            for (int i = 0; i < values.Length; i++)
                cmd.Parameters.AddWithValue("@p" + i, values[i] ?? DBNull.Value);
            return cmd;
        }

        /// <summary>WHERE clause on the pairs whose column is not empty, parameters numbered from first.</summary>
        private static string where(List<object> values, params object[] pairs)
        {
            List<string> parts = new List<string>();
            for (int i = 0; i < pairs.Length; i += 2)
            {
                if (string.IsNullOrEmpty((string)pairs[i])) continue;
                parts.Add(q((string)pairs[i]) + "=@p" + values.Count);
                values.Add(pairs[i + 1]);
            }
            return parts.Count == 0 ? string.Empty : " WHERE " + string.Join(" AND ", parts.ToArray());
        }

        private string[] column(string sql, List<object> values)
        {
            List<string> result = new List<string>();
            using (MySqlDataReader r = command(sql, values.ToArray()).ExecuteReader())
                while (r.Read())
                    result.Add(Convert.ToString(r.GetValue(0)));
            return result.ToArray();
        }

        public string get_data(string table, string column, string keycol, object keyval)
        {
            return get_data(table, column, keycol, keyval, string.Empty, null, string.Empty, null, string.Empty, false);
        }

        /// <summary>The column of the first row that matches up to three column = value pairs, or "".</summary>
        public string get_data(string table, string column, string keycol1, object keyval1, string keycol2, object keyval2, string keycol3, object keyval3, string orderby, bool desc)
        {
            List<object> values = new List<object>();
            string sql = "SELECT " + q(column) + " FROM " + q(table) + where(values, keycol1, keyval1, keycol2, keyval2, keycol3, keyval3)
                + (string.IsNullOrEmpty(orderby) ? string.Empty : " ORDER BY " + q(orderby) + (desc ? " DESC" : string.Empty)) + " LIMIT 1";
            string[] r = this.column(sql, values);
            return r.Length == 0 ? string.Empty : r[0];
        }

        public string[] get_multidata(string table, string column, string keycol, object keyval)
        {
            return get_multidata(table, column, keycol, keyval, string.Empty, null, string.Empty, false, 0);
        }

        /// <summary>The column of every row that matches, ordered when orderby is given; limit 0 is no limit.</summary>
        public string[] get_multidata(string table, string column, string keycol1, object keyval1, string keycol2, object keyval2, string orderby, bool desc, int limit)
        {
            List<object> values = new List<object>();
            string sql = "SELECT " + q(column) + " FROM " + q(table) + where(values, keycol1, keyval1, keycol2, keyval2)
                + (string.IsNullOrEmpty(orderby) ? string.Empty : " ORDER BY " + q(orderby) + (desc ? " DESC" : string.Empty))
                + (limit > 0 ? " LIMIT " + limit : string.Empty);
            return this.column(sql, values);
        }

        public void insert_data(string table, string column, object value)
        {
            insert_data(table, new string[] { column }, new string[] { Convert.ToString(value) });
        }

        public void insert_data(string table, string[] columns, string[] values)
        {
            string[] names = new string[columns.Length], marks = new string[columns.Length];
            for (int i = 0; i < columns.Length; i++) { names[i] = q(columns[i]); marks[i] = "@p" + i; }
            command("INSERT INTO " + q(table) + " (" + string.Join(",", names) + ") VALUES (" + string.Join(",", marks) + ")", values).ExecuteNonQuery();
        }

        public void update_data(string table, string column, object value, string keycol, object keyval)
        {
            update_multidata(table, new string[] { column }, new object[] { value }, keycol, keyval);
        }

        public void update_multidata(string table, string[] columns, object[] values, string keycol, object keyval)
        {
            string[] sets = new string[columns.Length];
            object[] all = new object[columns.Length + 1];
            for (int i = 0; i < columns.Length; i++) { sets[i] = q(columns[i]) + "=@p" + i; all[i] = values[i]; }
            all[columns.Length] = keyval;
            command("UPDATE " + q(table) + " SET " + string.Join(",", sets) + " WHERE " + q(keycol) + "=@p" + columns.Length, all).ExecuteNonQuery();
        }

        public void del_data(string table, string keycol, object keyval)
        {
            del_data(table, keycol, keyval, string.Empty, null);
        }

        public void del_data(string table, string keycol1, object keyval1, string keycol2, object keyval2)
        {
            List<object> values = new List<object>();
            command("DELETE FROM " + q(table) + where(values, keycol1, keyval1, keycol2, keyval2), values.ToArray()).ExecuteNonQuery();
        }

        /// <summary>The first value of the first row as a string, or null when there is none.</summary>
        public object custom_query(string sql)
        {
            object r = command(sql).ExecuteScalar();
            return r == null || r == DBNull.Value ? null : Convert.ToString(r);
        }

        /// <summary>Every column of every row, in order, as strings (NULL gives "").</summary>
        public string[] custom_multiquery(string sql)
        {
            List<string> result = new List<string>();
            using (MySqlDataReader r = command(sql).ExecuteReader())
                while (r.Read())
                    for (int i = 0; i < r.FieldCount; i++)
                        result.Add(Convert.ToString(r.GetValue(i)));
            return result.ToArray();
        }

        public string last_insert_id()
        {
            return Convert.ToString(command("SELECT LAST_INSERT_ID()").ExecuteScalar());
        }

        public void disconnect()
        {
            conn.Close();
        }
    }
}

namespace GartaTec
{
    /// <summary>
    /// MySql.Data 6.9 reads "SHOW COLLATION" when it opens a connection and fails on MariaDB 10.10+,
    /// whose Unicode 14 collations have no id, and on the name utf8mb3. The connection string hands
    /// it this interceptor, which answers that query from information_schema with the ids only,
    /// naming utf8mb3 as utf8.
    /// </summary>
    public class MariaDbCollations : MySql.Data.MySqlClient.BaseCommandInterceptor
    {
        public override bool ExecuteReader(string sql, System.Data.CommandBehavior behavior, ref MySql.Data.MySqlClient.MySqlDataReader returnValue)
        {
            if (sql != "SHOW COLLATION") return false;
            returnValue = new MySql.Data.MySqlClient.MySqlCommand("SELECT ID AS id, REPLACE(CHARACTER_SET_NAME, 'utf8mb3', 'utf8') AS charset FROM information_schema.COLLATIONS WHERE ID IS NOT NULL", ActiveConnection).ExecuteReader(behavior);
            return true;
        }
    }
}
