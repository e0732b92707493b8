/*
 * SQLite row holding a Token, its primary key, and a PlayerID.
 */
using SQLite;

namespace Fennoza.DbLocal
{
    public class TableToken
    {
        [PrimaryKey]
        public string Token { get; set; }

        public  string PlayerID { get; set; }

    }

}
