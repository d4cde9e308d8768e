namespace BF_GUI {
}

// Namespaces the GUI files import although they use nothing from them
namespace BF_GameEngine {
}

namespace BF_Sound {
}
