namespace Fenbetec.Dominio.ViewModels
{
    /// <summary>
    /// Hardware figures shown on the dashboard.
    /// </summary>
    public class HardwareViewModel
    {
    }
}
