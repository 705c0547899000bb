/*
 * Abstract AbsFlow subtype for animation steps, adding no members of its own.
 */
namespace Assets.Scripts.UI.AddStar.SubAnimation
{
    public abstract class AbsAnimationFlow : AbsFlow
    {

    }
}
