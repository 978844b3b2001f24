namespace BRALADOR.Views.Animations.LoadingWaitAnimation
{
    /// <summary>
    /// Specifies the placement of an <see cref="T:System.Windows.Documents.Adorner"/> relative to a <see cref="T:System.Windows.UIElement"/>.
    /// </summary>
    public enum AdornerPlacement
    {
        /// <summary>
        /// The <see cref="T:System.Windows.Documents.Adorner"/> is placed on top of the <see cref="T:System.Windows.UIElement"/> being adorned.
        /// </summary>
        Inside,

        /// <summary>
        /// The <see cref="T:System.Windows.Documents.Adorner"/> is placed on the outside of the <see cref="T:System.Windows.UIElement"/>.
        /// </summary>
        Outside,
    }       
}
