/*
 * Finds relatives of one entry in a Humans array by comparing each entry's fid and mid with the id
 * of the entry at index Number. Number is an array index, while the results are id values. Index 0
 * and inactive entries are skipped. Each method returns a 30-slot array filled from slot 1, with
 * unused slots left at 0.
 */
namespace DREVO
{
    class iTree
    {
        /// <summary>
        /// Collects the distinct other-parent ids from entries that name this person as fid or mid,
        /// skipping zeros. For example, entries (fid 5, mid 8), (fid 5, mid 8) and (fid 5, mid 9)
        /// for id 5 give 8 in slot 1 and 9 in slot 2.
        /// </summary>
        public static long[] FindPartner(Humans[] Humans, long Number)
        {
            int j = 0;
            long[] pid = new long[30];

            for (int i = 1; i < Humans.Length; i++)
            {
                if (i != Number && Humans[i].active)
                {
                    if (Humans[i].fid == Humans[Number].id)
                    {
                        if (Humans[i].mid != 0)
                        {
                            // j is advanced before the scan, and slot j is still zero during it,
                            // so an id already listed makes the else branch take j back.
                            j++;
                            bool add = true;

                            for (int k = 1; k <= j; k++)
                            {
                                if (pid[k] == Humans[i].mid)
                                {
                                    add = false;
                                    break;
                                }
                            }

                            if (add) pid[j] = Humans[i].mid; else j--;

                        }
                    }

                    if (Humans[i].mid == Humans[Number].id)
                    {
                        if (Humans[i].fid != 0)
                        {
                            j++;
                            bool add = true;
                            for (int k = 1; k <= j; k++)
                            {
                                if (pid[k] == Humans[i].fid)
                                {
                                    add = false;
                                    break;
                                }
                            }

                            if (add) pid[j] = Humans[i].fid; else j--;

                        }
                    }
                }
            }
            return pid;
        }

        /// <summary>
        /// Lists the id of each entry whose fid or mid equals this person's id, once per matching
        /// entry.
        /// </summary>
        public static long[] FindChilds(Humans[] Humans, long Number)
        {
            int j = 0;
            long[] pid = new long[30];

            for (int i = 1; i < Humans.Length; i++)
            {
                if (i != Number && Humans[i].active)
                {
                    if (Humans[i].fid == Humans[Number].id || Humans[i].mid == Humans[Number].id)
                    {
                        j++;
                        pid[j] = Humans[i].id;
                    }
                }
            }
            return pid;
        }

        public static long[] FindSiblings(Humans[] Humans, long Number)
        {
            int j = 0;
            long[] pid = new long[30];

            for (int i = 1; i < Humans.Length; i++)
            {
                if (i != Number && Humans[i].active)
                {
                    // && binds tighter than ||, so sharing either a nonzero fid or a nonzero mid
                    // is enough to count.
                    if (Humans[i].fid == Humans[Number].fid && Humans[i].fid != 0 || Humans[i].mid == Humans[Number].mid && Humans[i].mid != 0)
                    {
                        j++;
                        pid[j] = Humans[i].id;
                    }
                }
            }
            return pid;
        }
    }
}
