// Stand-in for the Core libraries that the parts only import: nothing in them is used, so each is
// an empty namespace. Interface and Service compile this file themselves, since an empty namespace
// is not seen through an assembly reference.
namespace Core.Data { }
namespace Core.Extensions { }
namespace Core.Infrastructure { }
namespace Core.Interface { }
namespace Core.Library { }
namespace Core.Library.Helper { }
