/*
 * Declares the iExcel class in the DREVO namespace, with no members.
 */
using Microsoft.WindowsAPICodePack;
using Microsoft.WindowsAPICodePack.Shell;

namespace DREVO
{
    class iExcel
    {
    }
}
