// Namespaces that the views import but use nothing from: declared here so that the imports compile.
namespace PgModel { }
namespace CommonLib { }
namespace System.Windows.Resources { }
namespace System.Windows.Controls.Primitives { }
