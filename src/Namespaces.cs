// Namespaces that the game's using lines name and that hold nothing the game calls.
namespace EventHandle { }
namespace Core.Battle { }
namespace Core.Audio { }
namespace Core.DroppedItem { }
namespace Core.AI { }
namespace App { }
namespace dataconfig { }
namespace boxing { }
namespace VP_Util { }
namespace NS_AI { }
namespace CODE_PMD { }
