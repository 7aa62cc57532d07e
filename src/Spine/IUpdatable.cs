/*
 * A single parameterless Update method, which IConstraint also inherits.
 */
namespace Spine
{
    public interface IUpdatable
    {
        void Update();
    }
}
