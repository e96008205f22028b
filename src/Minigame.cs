/*
 * Base for minigames: Cook stores the ingredient as given, an uppercased copy for play, and the
 * callback. ReturnTransformedIngredient passes the unchanged ingredient and the success flag to
 * that callback at most once per Cook.
 */
using UnityEngine;

public class Minigame : MonoBehaviour {
    protected System.Action<string, bool> callback;
    protected bool callbackCalled;

    protected string startingIngredient;
    protected string backedupIngredient;

    protected void ReturnTransformedIngredient(bool success) {
        if (!callbackCalled) {
            Debug.Log($"minigame returning success={success} for {backedupIngredient}");
            callback?.Invoke(backedupIngredient, success);
            callbackCalled = true;
        }
    }

    public virtual void Cook(string ingredient, System.Action<string, bool> callback) {
        backedupIngredient = ingredient;
        startingIngredient = ingredient.ToUpper();
        this.callback = callback;
        callbackCalled = false;
    }

}
