/*
 * A sealed subclass of tk2dUIMask that adds no members of its own.
 */
namespace Assets.Scripts.System.misc {
    public sealed class SStk2dUIMask :tk2dUIMask{}
}
