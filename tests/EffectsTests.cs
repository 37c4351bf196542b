/*
 * Checks the tween-driven button effects by counting the iTween components on a given object after
 * host commands that press buttons or let game time pass.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class EffectsTests
{
    /// <summary>
    /// The stub's FindObjectsOfType only looks at active objects, so a tween on an object that has
    /// been deactivated no longer counts.
    /// </summary>
    static int Tweens(GameObject go) { return Object.FindObjectsOfType(typeof(iTween)).Count(t => ((iTween)t).gameObject == go); }

    [Fact]
    public void PressEffectRunsOnceAtATimeAndLeavesTheButtonAsItWas()
    {
        Game.Start();
        var play = GameObject.Find("Play");
        // Two presses run in one batch; the test expects the second press to start no new tween
        // while the first is still running.
        Game.Run("OnMouseDownEffect.OnMouseDown\nOnMouseDownEffect.OnMouseDown");
        Assert.Equal(1, Tweens(play));

        Game.Run("wait 0.6");
        Assert.Equal(0, Tweens(play));
        // After 0.6 s the tween must be gone and the button's x scale back at exactly 1.
        Assert.Equal(1f, play.transform.localScale.x);
    }

    [Fact]
    public void PulsesStartAfterTheirDelays()
    {
        Game.Start();
        Game.Run("wait 0.1");
        Assert.Equal(1, Tweens(GameObject.Find("Store")));
        Assert.Equal(0, Tweens(GameObject.Find("Settings")));
        Assert.Equal(0, Tweens(GameObject.Find("NoAdsPulse")));

        Game.Run("wait 1");
        Assert.Equal(1, Tweens(GameObject.Find("Settings")));
        Assert.Equal(1, Tweens(GameObject.Find("NoAdsPulse")));
    }

    [Fact]
    public void StorePulsesOnlyButtonsThatCanBeBoughtAndStopsWhenClosed()
    {
        Game.Start();
        // Buttons after the first are made non-interactable before the 3.1 s wait, so only the
        // first should pulse.
        foreach (var button in StorePage.instance.BuyBtns.Skip(1)) button.GetComponent<Button>().interactable = false;
        Game.Run("wait 3.1");

        var first = StorePage.instance.BuyBtns[0];
        Assert.Equal(1, Tweens(first));
        Assert.Equal(0, StorePage.instance.BuyBtns.Skip(1).Sum(Tweens));

        // No wait follows: the test expects deactivation alone to remove the tween and reset the
        // scale to one.
        StorePage.instance.gameObject.SetActive(false);
        Assert.Equal(0, Tweens(first));
        Assert.Equal(Vector3.one, first.transform.localScale);
    }
}
