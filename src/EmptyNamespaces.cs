// These namespaces are imported (OnKeyDown.cs, OnKeyUp.cs, OnClick.cs, TransformExtensions.cs,
// KeyInputEventsHandler.cs, HowToPlayScreen.cs) but nothing in them is used; they only have to
// exist for the using directives to compile.

namespace Assets.Scripts.System.Loops
{
}

namespace Assets.Scripts.System.Loops.Bases
{
}

namespace Assets.Scripts.System.ExtensionContainers
{
}

namespace Assets.Scripts.Tutorial.Tutorials
{
}
