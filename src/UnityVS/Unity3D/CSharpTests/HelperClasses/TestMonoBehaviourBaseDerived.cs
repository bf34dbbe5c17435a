/*
 * A test helper that also runs in edit mode and re-exposes the inherited ParentScreen as a public
 * read-only property, so tests can inspect it.
 */
using Assets.Scripts.Screens;
using Assets.Scripts.System.Bases;
using Assets.Scripts.System.Extensions;
using Assets.Scripts.System.Managers;
using UnityEngine;

namespace UnityVS.Unity3D.CSharpTests.HelperClasses {
    [ExecuteInEditMode]
	public class TestMonoBehaviourBaseDerived : MonoBehaviourBase {

        public GameScreenBase GetParentScreen {
            get { return ParentScreen; }
        }
    }
}
