using GTA;
using GTA.Native;

namespace Zalnovel
{
}
