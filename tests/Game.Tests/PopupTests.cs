/*
 * Tests PopupManager's stack over the StartUp popup prefabs: it shows copies by name, manages
 * their background panels and the back button, and runs the question popup that works through
 * ReviewQuestionList. Each test loads the prefabs with Popups and runs a frame before showing
 * anything, and a hidden popup is gone only after the next frame.
 */
using System.Collections.Generic;
using NorraLio.Popup;
using UnityStandIn;
using Xunit;

namespace Game.Tests
{
    /// <summary>The popup stack: PopupManager showing copies of its popup prefabs and removing them.</summary>
    public class PopupTests : Scene
    {
        [Fact]
        public void ShowPopupStacksACopyOfTheNamedPrefabAndHidePopupRemovesIt()
        {
            Popups();
            Engine.Frame();
            PopupManager popups = PopupManager.Instance;
            List<bool> shown = new List<bool>();
            // The event fires true when the first popup is shown and false once the stack is
            // empty, and never again for the second popup.
            popups.PopupShowEvent += shown.Add;

            List<int> firstResults = new List<int>();
            Popup first = popups.ShowPopup("PfPopupQuit", firstResults.Add, true);
            Popup second = popups.ShowPopup("PfNointernet", result => { });
            // An unknown prefab name returns null and adds nothing to the stack.
            Assert.Null(popups.ShowPopup("PfMissing", result => { }));

            Assert.Same(popups.transform, first.transform.parent);
            Assert.True(first.CanDismmisFromOutSide && !second.CanDismmisFromOutSide);
            Assert.Same(first.transform, first.FakeBgPanel.transform.parent);
            // Only the top popup's background panel is on.
            Assert.False(first.FakeBgPanel.activeSelf);
            Assert.True(second.FakeBgPanel.activeSelf);
            Assert.Equal(new[] { true }, shown);

            popups.HidePopup();
            Engine.Frame();
            // The destroyed popup compares equal to null through UnityEngine's == operator, so ==
            // is used here instead of Assert.Null.
            Assert.True(second == null);
            Assert.True(first.FakeBgPanel.activeSelf);
            // Back now acts on the popup left on top.
            Assert.True(popups.HandleBackButton());
            // Back dismisses the popup that was shown as dismissable and passes -1 to its
            // callback.
            Assert.Equal(new[] { -1 }, firstResults);
            popups.HidePopup();
            Engine.Frame();
            Assert.True(first == null);
            Assert.Equal(new[] { true, false }, shown);
        }

        [Fact]
        public void TheReviewQuestionPopupAsksEachQuestionOnceOverItsShowingsThenClosesItself()
        {
            Popups();
            FromStart<ReviewQuestionList>();
            Engine.Frame();
            PopupManager popups = PopupManager.Instance;
            List<int> asked = new List<int>();
            // The popup is shown once per question; after sorting, the list must hold each index
            // 0, 1 and 2 exactly once, in any order.
            for (int i = 0; i < ReviewQuestionList.Instance.QuestionList.Count; i++)
            {
                QuestionPopup question = (QuestionPopup)popups.ShowPopup("PfQuestionPopup", result => { });
                Engine.Frame();
                asked.Add(question.random);
                popups.HidePopup();
                Engine.Frame();
            }
            asked.Sort();
            Assert.Equal(new[] { 0, 1, 2 }, asked);

            Popup last = popups.ShowPopup("PfQuestionPopup", result => { });
            Engine.Frame();
            Engine.Frame();
            // With every question asked, the next showing closes itself within two frames.
            Assert.True(last == null);
        }
    }
}
