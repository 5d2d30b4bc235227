// Namespaces of outside libraries and the maker's framework that the editor's files import (or name in a
// using alias) and use nothing from. Declaring them keeps those using directives valid.
namespace Analytics.Events { }
namespace Bitwave.Localization { }
namespace Bitwave.RecordSupport { }
namespace Fennelia.Utilities.Color { }
namespace JetBrains.Annotations { }
