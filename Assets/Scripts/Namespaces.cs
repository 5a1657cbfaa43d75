// Namespaces named by `using` in first-commit files that hold nothing the callers use.
namespace Component { }
namespace Utils { }
namespace ExcelConfig { }
namespace Framework.ResourceSystem { }
namespace page.client { }
namespace Generic { }
namespace War.AttackorScript.Base { }
namespace War.Skill { }
namespace War.Ball { }
namespace Stage { }
namespace Skill { }
namespace com.storm.common.model.player { }
