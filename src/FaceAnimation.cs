/*
 * Animates a character's face sprites under GameScript.GO["BigCharacter"]. change_face swaps the
 * etc, eye, eyebrow and lip children to one expression's set. Loop must run once per frame because
 * both timers count down by Time.deltaTime. On each call it blinks the eyes and, while
 * Sound.IsPlayingSE(0) is true, flaps the lip. Every sprite name is built from the shared static
 * expression plus a suffix such as _eye_close.
 */
using UnityEngine;
using com.dornetro.unityLibraries.LS;

public class FaceAnimation
{
	public static string expression;
	public static bool enableLipAnimation = true;

	public static bool eye_open = true;
	public static float next_eye_wait = 1f;
	public static bool mouth_open = true;
	public static float next_mouth_wait = 0.2f;

	public static void Loop ()
	{
		eye_action();
		if(!enableLipAnimation)
		{
			return;
		}
		lip_action();
	}

	public static void change_face (string changeExpression)
	{
		expression = changeExpression;
		ImageUtils.ChangeSprite(GameScript.GO["BigCharacter"].transform.Find("etc") , expression + "_etc");
		ImageUtils.ChangeSprite(GameScript.GO["BigCharacter"].transform.Find("eye") , expression + "_eye");
		ImageUtils.ChangeSprite(GameScript.GO["BigCharacter"].transform.Find("eyebrow") , expression + "_eyebrow");
		ImageUtils.ChangeSprite(GameScript.GO["BigCharacter"].transform.Find("lip") , expression + "_lip");
	}

	public static void eye_action ()
	{
		next_eye_wait-=Time.deltaTime;
		if(next_eye_wait > 0f)
		{
			return;
		}
		if(eye_open)
		{
			 eye_open=false;
			 next_eye_wait = 0.1f;
			 ImageUtils.ChangeSprite(GameScript.GO["BigCharacter"].transform.Find("eye") , expression + "_eye_close");
		}
		else
		{
			 eye_open=true;
			 // Integer Random.Range(4, 7) yields 4, 5 or 6. Integer division halves that to 2, 2
			 // or 3 seconds of open eyes before the next 0.1-second blink.
			 next_eye_wait = Random.Range(4, 7)/2;
			 ImageUtils.ChangeSprite(GameScript.GO["BigCharacter"].transform.Find("eye") , expression + "_eye");
		}
	}

	public static void lip_action ()
	{
		if(!Sound.IsPlayingSE(0))
		{
			// With no sound playing, the open lip sprite is set again on every call.
			ImageUtils.ChangeSprite(GameScript.GO["BigCharacter"].transform.Find("lip") , expression + "_lip");
			return;
		}
		next_mouth_wait -= Time.deltaTime;
		if(next_mouth_wait > 0f)
		{
			return;
		}
		if(mouth_open)
		{
			ImageUtils.ChangeSprite(GameScript.GO["BigCharacter"].transform.Find("lip") , expression + "_lip_close");
			mouth_open = false;
			next_mouth_wait = 0.1f;
		}
		else
		{
			ImageUtils.ChangeSprite(GameScript.GO["BigCharacter"].transform.Find("lip") , expression + "_lip");
			mouth_open = true;
			// Range(1, 3) yields 1 or 2, so the mouth stays open 0.1 or 0.2 seconds between
			// 0.1-second closings.
			next_mouth_wait = Random.Range(1, 3) / 10f;
		}
	}
}
