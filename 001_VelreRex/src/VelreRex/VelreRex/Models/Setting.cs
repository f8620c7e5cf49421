/*
 * Key-value row; Key is the primary key, so InsertOrReplace keeps one row per key.
 */
using SQLite;

namespace Models
{
    public class Setting
    {
        [PrimaryKey]
        public string Key { get; set; }

        public string Value { get; set; }
    }
}
