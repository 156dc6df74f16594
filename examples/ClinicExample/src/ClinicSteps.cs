using System.Threading.Tasks;

namespace ClinicExample
{
    /// <summary>
    /// Step 5, the clinic CRUD in the tenant database.
    /// </summary>
    public static class ClinicSteps
    {
        public static Task Run() => Task.CompletedTask;
    }
}
