using GTA;
using GTA.Math;
using GTA.Native;

namespace Zalnovel
{
}
