/*
 * Builds a checkable cheque list from the cheque table, filtered by fiscal period, state and due
 * date range and leaving out numbers the caller already holds. On accept, it gathers every checked
 * row and writes both the first cheque and the full lists into the mapped caller's static fields
 * through DialogData.SetCaller.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;

namespace Public
{
    /// <summary>Picks one or more cheques in the given states and due dates, leaving out the numbers the caller already holds; the choice goes to the caller's static chequesPK and chequesNumber (and chequePK, chequeNumber for the first).</summary>
    public class ChequeSelect : PickerForm
    {
        static readonly Dictionary<string, string> callers = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase)
        {
            { "Pardakht", "Khazaneh.Pardakht" }
        };

        string source;

        public ChequeSelect(ArrayList numbers, ArrayList states, string source, string date1, string date2, int mode)
        {
            this.source = source;
            checkable = true;
            Text = "انتخاب چک";
            List<object> p = new List<object> { "@fp", PublicVars.fpCode, "@d1", date1, "@d2", date2 };
            // The state and number placeholders are appended to p after the three fixed
            // parameters. When InList yields "null" for the numbers, the not in clause below is
            // left out entirely.
            string states1 = InList(states, "@s", p), numbers1 = InList(numbers, "@n", p);
            // substr keeps only the first ten characters of sarresidDate, so a due date stored
            // with a time after the day still matches an end date equal to that day.
            Fill("select pk, number, price, sarresidDate as date, dahandeh from cheque where fpCode = @fp and state in (" + states1 + ")"
                + " and substr(sarresidDate, 1, 10) between @d1 and @d2" + (numbers1 == "null" ? "" : " and number not in (" + numbers1 + ")") + " order by sarresidDate", p.ToArray());
        }

        protected override bool Accept()
        {
            ArrayList pks = new ArrayList(), numbers = new ArrayList();
            foreach (DataRow row in CheckedRows())
            {
                pks.Add(Convert.ToInt64(row["pk"]));
                numbers.Add(row["number"].ToString());
            }
            // With nothing checked there is no choice, so the picker refuses to accept.
            if (pks.Count == 0)
                return false;
            string type;
            if (callers.TryGetValue(source, out type))
            {
                // pks[0] and numbers[0] come from the first checked row as CheckedRows returns
                // them. The two ArrayLists are then handed over whole, in matching order.
                DialogData.SetCaller(pks[0], type + ".chequePK");
                DialogData.SetCaller(numbers[0], type + ".chequeNumber");
                DialogData.SetCaller(numbers, type + ".chequesNumber");
                DialogData.SetCaller(pks, type + ".chequesPK");
            }
            return true;
        }
    }
}
