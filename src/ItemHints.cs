using FalloutSanAndreas;
using GTA;
using GTA.Native;
using GTA.Math;

namespace Zalnovel
{
}
