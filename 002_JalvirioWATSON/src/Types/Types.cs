// The namespace that Entry.cs and TypeMapper.cs name in their usings; it holds no types yet.
namespace Jalvirio.WATSON.Types
{
}
