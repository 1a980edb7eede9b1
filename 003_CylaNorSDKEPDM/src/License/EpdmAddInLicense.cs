using System.Windows;
using Microsoft.Win32;

namespace CylaNor.SDK.EPDM.License
{
}
