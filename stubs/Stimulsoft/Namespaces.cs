// Stand-in for Stimulsoft namespaces that the parts import without using a member from them.
// Each holds one empty internal marker so those using lines resolve.
namespace Stimulsoft.Base { internal class Marker { } }
namespace Stimulsoft.Base.Drawing { internal class Marker { } }
namespace Stimulsoft.Print { internal class Marker { } }
namespace Stimulsoft.Report.Print { internal class Marker { } }
namespace Stimulsoft.Report.Dialogs { internal class Marker { } }
namespace Stimulsoft.Report.Dictionary { internal class Marker { } }
namespace Stimulsoft.Report.Engine { internal class Marker { } }
namespace Stimulsoft.Report.Export { internal class Marker { } }
