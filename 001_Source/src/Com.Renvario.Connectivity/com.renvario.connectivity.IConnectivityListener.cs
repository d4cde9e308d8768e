namespace Com.Renvario.Connectivity {
}
