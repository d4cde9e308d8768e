namespace BF_GUI {
}
