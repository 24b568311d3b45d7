/*
 * Builds, edits, names and checks the accounts of a six-level chart that sits under its groups,
 * with one table per level and levels addressed by position through the levels array. Callers pass
 * the six pks of a path, with 0 for the levels they do not give. LastLevel finds the deepest given
 * level and Array.IndexOf finds the first missing one, and that index picks the table by name.
 * CreateAccount writes the row and, from tafsili1 down, a link row in the level's Related table,
 * which Children later counts. Every query goes through MainAction on PublicVars.publicConString,
 * and only AccountField filters by fiscal period.
 */
using System;
using System.Data;
using Public.DBManagement;

namespace Public
{
    // The chart of accounts: groups > kol > moeen > tafsili1 > tafsili2 > tafsili3 > tafsili4.
    // moeen.kolPK and tafsiliN.tafsili(N-1)PK point at the parent; tafsiliNRelated holds the same link
    // (tafsili1Related links a tafsili1 to its moeen).
    public partial class Class1
    {
        /// <summary>
        /// The index in this array is the level number used by CreateAccount, LastLevel and
        /// Children: 0 is kol and 5 is tafsili4. Groups sit above it and are not in it. Table and
        /// column names in the SQL are built from these strings, so each entry must match a table,
        /// and "&lt;entry&gt;PK" and "&lt;entry&gt;Related" must exist for the levels that use
        /// them.
        /// </summary>
        static readonly string[] levels = { "kol", "moeen", "tafsili1", "tafsili2", "tafsili3", "tafsili4" };

        /// <summary>The index of the deepest non-zero level, -1 when all are zero.</summary>
        static int LastLevel(long[] pks)
        {
            // The scan runs from the deepest slot back and does not look for gaps, so { 3, 7, 0,
            // 12, 0, 0 } gives 3 (tafsili2) even though tafsili1 is 0.
            for (int i = pks.Length - 1; i >= 0; i--)
                if (pks[i] != 0)
                    return i;
            // Callers test for -1 before they index levels or pks with the result.
            return -1;
        }

        /// <summary>Creates an account at a level (0 kol ... 5 tafsili4) under its parent and returns its pk.</summary>
        static long CreateAccount(int level, long parentPK, long code, string name, string source, long sourcePK, long fpCode)
        {
            string con = PublicVars.publicConString;
            // The level decides where the parent link is stored. Kol and moeen keep it only in
            // their own row. Tafsili1 has no parent column and is tied to its moeen only through
            // tafsili1Related. Tafsili2 to tafsili4 keep it in both places.
            switch (level)
            {
                case 0:
                    // The long that Execute returns is handed back as the new account's pk. The
                    // arguments after the connection string are name/value pairs for the
                    // parameters.
                    return MainAction.Execute("insert into kol (code, name, groupPK, source, sourcePK, fpCode) values (@c, @n, @p, @s, @sp, @fp)", con, "@c", code, "@n", name, "@p", parentPK, "@s", source, "@sp", sourcePK, "@fp", fpCode);
                case 1:
                    return MainAction.Execute("insert into moeen (code, name, kolPK, source, sourcePK, fpCode) values (@c, @n, @p, @s, @sp, @fp)", con, "@c", code, "@n", name, "@p", parentPK, "@s", source, "@sp", sourcePK, "@fp", fpCode);
                case 2:
                    // The tafsili1 row must be inserted first, because its pk t1 is needed for the
                    // link row that ties it to the moeen.
                    long t1 = MainAction.Execute("insert into tafsili1 (code, name, source, sourcePK, fpCode) values (@c, @n, @s, @sp, @fp)", con, "@c", code, "@n", name, "@s", source, "@sp", sourcePK, "@fp", fpCode);
                    MainAction.Execute("insert into tafsili1Related (tafsili1PK, moeenPK) values (@pk, @p)", con, "@pk", t1, "@p", parentPK);
                    return t1;
                default:
                    // Levels 3 to 5 take their table and parent column from levels. For example,
                    // level 3 gives table tafsili2, column tafsili1PK and link table
                    // tafsili2Related. A level outside 0..5 throws on this indexing.
                    string t = levels[level], parent = levels[level - 1];
                    long pk = MainAction.Execute("insert into " + t + " (code, name, " + parent + "PK, source, sourcePK, fpCode) values (@c, @n, @p, @s, @sp, @fp)", con, "@c", code, "@n", name, "@p", parentPK, "@s", source, "@sp", sourcePK, "@fp", fpCode);
                    // The same parent link is written again into the Related table, since Children
                    // counts sub-accounts there.
                    MainAction.Execute("insert into " + t + "Related (" + t + "PK, " + parent + "PK) values (@pk, @p)", con, "@pk", pk, "@p", parentPK);
                    return pk;
            }
        }

        /// <summary>Creates the account at the first level whose pk is 0 (tafsili4 when all parents are given) and returns the six pks with it filled in.</summary>
        public static long[] CreateMaliCodes3(long kol, long moeen, long tafsili1, long tafsili2, long tafsili3, long tafsili4, long code, string name, string source, long sourcePK, long fpCode)
        {
            long[] pks = { kol, moeen, tafsili1, tafsili2, tafsili3, tafsili4 };
            // The new account goes to the first zero slot, and its parent is the slot before it;
            // later slots come back unchanged. For example, (5, 9, 0, 0, 0, 0) creates a tafsili1
            // under moeen 9 and returns (5, 9, newPK, 0, 0, 0).
            int level = Array.IndexOf(pks, 0L);
            // When all six pks are given there is no free slot, so another tafsili4 is created
            // under pks[4] and pks[5] is replaced by its pk.
            if (level < 0)
                level = 5;
            // At level 0 the parent passed is 0, so a kol created this way gets groupPK 0.
            pks[level] = CreateAccount(level, level == 0 ? 0 : pks[level - 1], code, name, source, sourcePK, fpCode);
            return pks;
        }

        /// <summary>
        /// Runs CreateMaliCodes3 but discards the filled-in pks.
        /// </summary>
        public static void CreateMaliCodes2(long kol, long moeen, long tafsili1, long tafsili2, long tafsili3, long tafsili4, long code, string name, string source, long sourcePK, long fpCode)
        {
            CreateMaliCodes3(kol, moeen, tafsili1, tafsili2, tafsili3, tafsili4, code, name, source, sourcePK, fpCode);
        }

        /// <summary>
        /// Groups are outside the levels array, so they are inserted here directly, under the
        /// current fiscal period from PublicVars.fpCode.
        /// </summary>
        public long CreateHesabGroup(long code, string name)
        {
            return MainAction.Execute("insert into groups (code, name, fpCode) values (@c, @n, @fp)", PublicVars.publicConString, "@c", code, "@n", name, "@fp", PublicVars.fpCode);
        }

        /// <summary>
        /// Each CreateHesab method is CreateAccount at a fixed level, with an empty source,
        /// sourcePK 0 and the current fiscal period. The parent pk must belong to the level above;
        /// for kol that is a groups pk.
        /// </summary>
        public long CreateHesabKol(long code, string name, long groupPK)
        {
            return CreateAccount(0, groupPK, code, name, string.Empty, 0, PublicVars.fpCode);
        }

        public long CreateHesabMoeen(long code, string name, long kolPK)
        {
            return CreateAccount(1, kolPK, code, name, string.Empty, 0, PublicVars.fpCode);
        }

        public long CreateHesabTafsili1(long code, string name, long moeenPK)
        {
            return CreateAccount(2, moeenPK, code, name, string.Empty, 0, PublicVars.fpCode);
        }

        public long CreateHesabTafsili2(long code, string name, long tafsili1PK)
        {
            return CreateAccount(3, tafsili1PK, code, name, string.Empty, 0, PublicVars.fpCode);
        }

        public long CreateHesabTafsili3(long code, string name, long tafsili2PK)
        {
            return CreateAccount(4, tafsili2PK, code, name, string.Empty, 0, PublicVars.fpCode);
        }

        public long CreateHesabTafsili4(long code, string name, long tafsili3PK)
        {
            return CreateAccount(5, tafsili3PK, code, name, string.Empty, 0, PublicVars.fpCode);
        }

        /// <summary>
        /// Updates code and name by pk alone, with no fiscal-period filter. The table name goes
        /// into the SQL as text, so it has to be one of the fixed names the wrappers below pass.
        /// </summary>
        static void EditAccount(string table, long pk, long code, string name)
        {
            MainAction.Execute("update " + table + " set code = @c, name = @n where pk = @pk", PublicVars.publicConString, "@c", code, "@n", name, "@pk", pk);
        }

        /// <summary>
        /// Each EditHesab method fixes the table for EditAccount.
        /// </summary>
        public void EditHesabGroup(long pk, long code, string name) { EditAccount("groups", pk, code, name); }
        public void EditHesabKol(long pk, long code, string name) { EditAccount("kol", pk, code, name); }
        public void EditHesabMoeen(long pk, long code, string name) { EditAccount("moeen", pk, code, name); }
        public void EditHesabTafsili1(long pk, long code, string name) { EditAccount("tafsili1", pk, code, name); }
        public void EditHesabTafsili2(long pk, long code, string name) { EditAccount("tafsili2", pk, code, name); }
        public void EditHesabTafsili3(long pk, long code, string name) { EditAccount("tafsili3", pk, code, name); }
        public void EditHesabTafsili4(long pk, long code, string name) { EditAccount("tafsili4", pk, code, name); }

        /// <summary>Gives the deepest given account the code and name.</summary>
        public static void RenameCodes(long kol, long moeen, long tafsili1, long tafsili2, long tafsili3, long tafsili4, string code, string name)
        {
            long[] pks = { kol, moeen, tafsili1, tafsili2, tafsili3, tafsili4 };
            // Only the deepest non-zero pk is edited, so (3, 7, 2, 0, 0, 0) changes tafsili1 2 and
            // leaves kol 3 and moeen 7 as they are.
            int level = LastLevel(pks);
            // Convert.ToInt64 throws on a code that is not an integer before any update runs. A
            // path of all zeros changes nothing.
            if (level >= 0)
                EditAccount(levels[level], pks[level], Convert.ToInt64(code), name);
        }

        /// <summary>Gives the deepest given account the name.</summary>
        public static void RenameMaliCodes(long kol, long moeen, long tafsili1, long tafsili2, long tafsili3, long tafsili4, string name)
        {
            long[] pks = { kol, moeen, tafsili1, tafsili2, tafsili3, tafsili4 };
            // The level is chosen as in RenameCodes, but only the name is written, so the code
            // stays.
            int level = LastLevel(pks);
            if (level >= 0)
                MainAction.Execute("update " + levels[level] + " set name = @n where pk = @pk", PublicVars.publicConString, "@n", name, "@pk", pks[level]);
        }

        /// <summary>Marks the given accounts as used by the system.</summary>
        public static void MakeMaliCodesSystemic(long kol, long moeen, long tafsili1, long tafsili2, long tafsili3, long tafsili4)
        {
            long[] pks = { kol, moeen, tafsili1, tafsili2, tafsili3, tafsili4 };
            // Every non-zero slot is marked, not only the deepest, so (4, 0, 8, 0, 0, 0) updates
            // kol 4 and tafsili1 8.
            for (int i = 0; i < pks.Length; i++)
                if (pks[i] != 0)
                    MainAction.Execute("update " + levels[i] + " set systemic = 1 where pk = @pk", PublicVars.publicConString, "@pk", pks[i]);
        }

        /// <summary>The name of the deepest non-zero level ("kol" ... "tafsili4"), "" when all are zero.</summary>
        public static string GetMaliCodesLastLevel(long kol, long moeen, long tafsili1, long tafsili2, long tafsili3, long tafsili4)
        {
            // For example, (3, 7, 0, 0, 0, 0) gives "moeen".
            int level = LastLevel(new long[] { kol, moeen, tafsili1, tafsili2, tafsili3, tafsili4 });
            return level < 0 ? string.Empty : levels[level];
        }

        /// <summary>The deepest non-zero level and its pk: { "tafsili2", "15" }.</summary>
        public static string[] GetHesabLastLevel(long kol, long moeen, long tafsili1, long tafsili2, long tafsili3, long tafsili4, long fpCode)
        {
            long[] pks = { kol, moeen, tafsili1, tafsili2, tafsili3, tafsili4 };
            int level = LastLevel(pks);
            // With no level set, the pair is an empty name and pk "0", so element 1 still parses
            // as a number.
            return level < 0 ? new string[] { string.Empty, "0" } : new string[] { levels[level], pks[level].ToString() };
        }

        /// <summary>The number of accounts under an account of a level.</summary>
        static double Children(int level, long pk)
        {
            // A kol's children are counted from moeen.kolPK because moeen rows get no Related
            // table. The other levels count the next level's Related table; level 2, for example,
            // counts tafsili2Related rows whose tafsili1PK is pk. Level 5 would index past the
            // array, and CheckCodesAreOK stops before calling this for it.
            if (level == 0)
                return Number("select count(*) from moeen where kolPK = @pk", "@pk", pk);
            return Number("select count(*) from " + levels[level + 1] + "Related where " + levels[level] + "PK = @pk", "@pk", pk);
        }

        /// <summary>A line may be posted only to a kol and down to an account that has no accounts under it.</summary>
        public static bool CheckCodesAreOK(long kol, long moeen, long tafsili1, long tafsili2, long tafsili3, long tafsili4)
        {
            long[] pks = { kol, moeen, tafsili1, tafsili2, tafsili3, tafsili4 };
            int level = LastLevel(pks);
            // The path is rejected when kol is 0, or when the first zero slot lies above the
            // deepest given level. For example, (3, 0, 8, 0, 0, 0) has its first zero at 1 and its
            // deepest level at 2, so it fails. The kol test also guarantees that level is at least
            // 0 below.
            if (kol == 0 || Array.IndexOf(pks, 0L) < level && Array.IndexOf(pks, 0L) >= 0)
                return false;
            // A path without gaps passes when it reaches tafsili4 or when its deepest account has
            // no children. (3, 7, 0, 0, 0, 0) passes only when moeen 7 has no tafsili1 linked to
            // it.
            return level == 5 || Children(level, pks[level]) == 0;
        }

        public bool KolHasMoeen(long kolPK)
        {
            // Counts the moeen rows whose kolPK is this kol.
            return Children(0, kolPK) > 0;
        }

        /// <summary>The field of an account; a code is "0" where there is no account, as the forms read the code boxes as numbers.</summary>
        static string AccountField(string table, string field, long pk, long fpCode)
        {
            // Filters on both pk and fpCode, so a pk from another fiscal period reads the same as
            // a missing row.
            string v = Text("select " + field + " from " + table + " where pk = @pk and fpCode = @fp", "@pk", pk, "@fp", fpCode);
            // Only the code field maps an empty result to "0"; an empty name stays "".
            return v == string.Empty && field == "code" ? "0" : v;
        }

        /// <summary>
        /// Each getter below is AccountField with a fixed table and field; the code getters
        /// therefore give "0" for a missing account.
        /// </summary>
        public static string GetGroupHesabName(long pk, long fpCode) { return AccountField("groups", "name", pk, fpCode); }
        public static string GetKolDescription(long pk, long fpCode) { return AccountField("kol", "name", pk, fpCode); }
        /// <summary>The moeen's name; kolPK is not needed to find it.</summary>
        public static string GetMoeenDescription(long pk, long kolPK, long fpCode) { return AccountField("moeen", "name", pk, fpCode); }
        public static string GetTafsili1Description(long pk, long fpCode) { return AccountField("tafsili1", "name", pk, fpCode); }
        public static string GetTafsili2Description(long pk, long fpCode) { return AccountField("tafsili2", "name", pk, fpCode); }
        public static string GetTafsili3Description(long pk, long fpCode) { return AccountField("tafsili3", "name", pk, fpCode); }
        public static string GetTafsili4Description(long pk, long fpCode) { return AccountField("tafsili4", "name", pk, fpCode); }
        public static string GetKolCode(long pk, long fpCode) { return AccountField("kol", "code", pk, fpCode); }
        public static string GetMoeenCode(long pk, long fpCode) { return AccountField("moeen", "code", pk, fpCode); }
        public static string GetTafsili1Code(long pk, long fpCode) { return AccountField("tafsili1", "code", pk, fpCode); }
        public static string GetTafsili2Code(long pk, long fpCode) { return AccountField("tafsili2", "code", pk, fpCode); }
        public static string GetTafsili3Code(long pk, long fpCode) { return AccountField("tafsili3", "code", pk, fpCode); }
        public static string GetTafsili4Code(long pk, long fpCode) { return AccountField("tafsili4", "code", pk, fpCode); }
    }
}
