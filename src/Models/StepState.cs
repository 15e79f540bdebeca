/*
 * Names the three states an install step can take on the progress page.
 */
namespace Remonteiro.UI.Models
{
    public enum StepState
    {
        Pending,
        InProgress,
        Completed
    }
}
