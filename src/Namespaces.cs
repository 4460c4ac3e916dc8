// Namespaces that src imports and that hold nothing it uses.
namespace Core.Commands { }
namespace Core.Models { }
namespace Core.Modules { }
namespace Core.Numerics { }
namespace Core.ObjectPool { }
namespace Core.Serializables { }
namespace Core.Serialization { }
namespace Core.States { }
namespace Evrario.Analytics { }
namespace Evrario.Au { }
namespace Kanga.UI { }
