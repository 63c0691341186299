/*
 * Keeps strings in insertion order and returns only the non-blank ones. Lines builds a fresh
 * filtered list on every read, so it reflects later adds and clears without exposing the stored
 * list.
 */
using System;
using System.Collections.Generic;

namespace GalveNex.Internal
{
    public class LineConsolidate
    {
        List<string> _lines = new List<string>();
        public LineConsolidate()
        {
        }

        public void Clear()
        {
            _lines.Clear();
        }

        public void AddLine(string s)
        {
            _lines.Add(s);
        }

        public List<string> Lines
        {
            get
            {
                return Consolidate();
            }
        }


        private List<string> Consolidate()
        {
            List<string> l = new List<string>();

            foreach (string s in _lines)
            {
                // A whitespace-only line such as "  \t" trims to length zero and is dropped, but
                // kept lines retain their original spacing.
                if (s.Trim().Length > 0)
                {
                    l.Add(s);
                }
            }

            return l;
        }

    }
}
