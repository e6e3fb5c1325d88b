// Namespaces the work items import; nothing in them is called.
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
