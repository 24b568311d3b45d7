// Stands in for the Telerik WinControls namespaces that the forms import but take nothing from
// (localization, primitives, themes, export, layouts, docking ...): each only has to exist.
namespace Telerik.WinControls.Commands { internal class NamespaceMark { } }
namespace Telerik.WinControls.Enumerations { internal class NamespaceMark { } }
namespace Telerik.WinControls.Export { internal class NamespaceMark { } }
namespace Telerik.WinControls.GridView { internal class NamespaceMark { } }
namespace Telerik.WinControls.Keyboard { internal class NamespaceMark { } }
namespace Telerik.WinControls.Layouts { internal class NamespaceMark { } }
namespace Telerik.WinControls.Primitives { internal class NamespaceMark { } }
namespace Telerik.WinControls.RenderComponents { internal class NamespaceMark { } }
namespace Telerik.WinControls.Styles { internal class NamespaceMark { } }
namespace Telerik.WinControls.Themes { internal class NamespaceMark { } }
namespace Telerik.WinControls.UI.Docking { internal class NamespaceMark { } }
namespace Telerik.WinControls.UI.Export { internal class NamespaceMark { } }
namespace Telerik.WinControls.UI.FilterOperations { internal class NamespaceMark { } }
namespace Telerik.WinControls.UI.Localization { internal class NamespaceMark { } }
