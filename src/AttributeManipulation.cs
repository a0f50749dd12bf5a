using FalloutSanAndreas;
using GTA.Math;

namespace Zalnovel
{
}
