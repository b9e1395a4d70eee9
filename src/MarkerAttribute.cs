internal sealed class MarkerAttribute : System.Attribute {
    /// <summary>
    /// Constructeur de la classe.
    /// </summary>
    public MarkerAttribute() {
    }
}
