/*
 * Marks configuration types that carry a settable IsProtected flag.
 */
namespace VisualSafeMove2Configurations.Versions.Latest
{
    public interface ICanBeProtected
    {
        bool IsProtected { get; set; }
    }
}
