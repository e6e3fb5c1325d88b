// Namespaces the first commit imports and calls nothing from.
namespace IXVEVO.OMEN.WindowsUserService
{
}

namespace IXVEVO.Omen.Core.Model.Time
{
}

namespace IXVEVO.Omen.Core.Common.OmenPipes
{
}

namespace IXVEVO.Omen.Core.Common.Enums
{
}

namespace Hp.Bridge.Client.SDKs.McuSDK2.Common.Consts
{
}
