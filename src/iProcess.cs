/*
 * Holds one shared, globally reachable BackgroundWorker field, BW_IMG, which starts out null.
 */
using System.Windows.Forms;
using System.ComponentModel;

namespace DREVO
{
    public static class iProcess
    {
        public static System.ComponentModel.BackgroundWorker BW_IMG;
    }
}
