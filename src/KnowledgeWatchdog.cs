using System.Media;
using System.Windows.Forms;
using FalloutSanAndreas;
using GTA;
using GTA.Native;
using GTA.Math;

namespace Zalnovel
{
}
