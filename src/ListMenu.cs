using System.Windows.Forms;
using FalloutSanAndreas;
using GTA;
using GTA.Math;
using GTA.Native;

namespace Zalnovel
{
}
