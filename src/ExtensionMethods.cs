/*
 * Extension methods on GameObjects, GameObject arrays, int arrays and bool arrays that wrap common
 * Unity UI tasks. They cover showing and hiding through a CanvasGroup, fading Image renderers,
 * setting transforms, swapping sprites sized from their bounds, and starting iTween move, rotate,
 * scale and value tweens. The tween overloads differ in whether they first activate the object and
 * snap it to a start object, which ease they use, and whether iTween calls a named method on a
 * target object when done, optionally with an int. Helpers that read a CanvasGroup, Image,
 * RectTransform or Animator assume it exists. Only EnableDrag and VisibleObj add a missing
 * CanvasGroup.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public static class ExtensionMethods
{

	// Hide advertise and set position
	public static void HAdHideAndSetDefaultPos(this GameObject obj)
	{
		RectTransform temp = obj.GetComponent<RectTransform>();
        // This is a fixed anchored position in the parent's RectTransform space. It is set before
        // deactivating, so the object shows up there when next activated unless moved in between.
        temp.anchoredPosition = new Vector2(-370, -180);
        obj.SetActive(false);
	}

	public static void HAdHideAndSetPos(this GameObject obj, Vector2 pos)
	{
		RectTransform temp = obj.GetComponent<RectTransform>();
		temp.anchoredPosition = pos;
		obj.SetActive(false);
	}

	// this will update Obj to newly position in the loop animation
	public static void moveToLoop(this GameObject obj, GameObject startPosObj, GameObject endPosObj, float time)
    {
        // The object snaps to the start object, then iTween moves it back and forth between start
        // and end without end, each leg taking time seconds. HideHand stops it.
        obj.SetActive(true);
        obj.transform.position = startPosObj.transform.position;
        iTween.MoveTo(obj, iTween.Hash("position", endPosObj.transform.position, "easeType", iTween.EaseType.linear, "time", time, "LoopType", iTween.LoopType.pingPong));
    }

	// this will enable drag fucntion in current gameObject
	public static void EnableDrag(this GameObject obj, bool mode = true)
	{
		// A missing CanvasGroup is added first. With mode false, interactable and blocksRaycasts
		// are cleared, so pointer raycasts pass through the object and its children to whatever
		// lies beneath.
		if (obj.GetComponent<CanvasGroup>() == null)
			obj.AddComponent<CanvasGroup>();

		obj.GetComponent<CanvasGroup>().interactable = mode;
		obj.GetComponent<CanvasGroup>().blocksRaycasts = mode;
	}

	// this will enable drag fucntion in current gameObject
	public static void EnableDrag(this GameObject[] obj, bool mode = true)
	{
		// Each element gets the same treatment as the single-object overload. A null element
		// throws.
		for (int i = 0; i < obj.Length; i++)
		{
			if (obj[i].GetComponent<CanvasGroup>() == null)
				obj[i].AddComponent<CanvasGroup>();
			
			obj[i].GetComponent<CanvasGroup>().interactable = mode;
            obj[i].GetComponent<CanvasGroup>().blocksRaycasts = mode;
		}
	}

	// this will update Obj Rotation by using animation
	public static void RotateToZ(this GameObject obj, GameObject startRotation, float endRotation, float time){

		// The rotation is first copied from startRotation, so the tween always begins from that
		// object's orientation rather than the current one.
		obj.transform.rotation = startRotation.transform.rotation;
		iTween.RotateTo(obj, iTween.Hash("rotation", new Vector3(startRotation.transform.rotation.x,startRotation.transform.rotation.y,  endRotation), "time", time));
	}

	// this will update Obj Visible by true or false
	public static void VisibleObj(this GameObject obj, bool mode)
	{
		if (obj.GetComponent<CanvasGroup>() == null)
        {
			obj.AddComponent<CanvasGroup>();
		}

		// Hiding this way keeps the object active, so its scripts keep running, while it turns
		// invisible and stops taking pointer input.
		if (mode)
		{
			obj.GetComponent<CanvasGroup>().alpha = 1;
		}
		else
		{
			obj.GetComponent<CanvasGroup>().alpha = 0;
		}
		
		obj.GetComponent<CanvasGroup>().interactable = mode;
		obj.GetComponent<CanvasGroup>().blocksRaycasts = mode;
	}

	/// <summary>
	/// Sets the visible obj.
	/// </summary>
	/// <param name="obj">Object.</param>
	/// <param name="mode">If set to <c>true</c> mode.</param>
	public static void VisibleObj(this GameObject[] obj, bool mode = true)
	{
		// Here mode defaults to true, unlike the single-object overload, which requires it.
		for (int i = 0; i < obj.Length; i++)
		{
			if (obj[i].GetComponent<CanvasGroup>() == null)
			{
				obj[i].AddComponent<CanvasGroup>();
			}

			if (mode)
			{
				obj[i].GetComponent<CanvasGroup>().alpha = 1;
			}
			else
			{
				obj[i].GetComponent<CanvasGroup>().alpha = 0;
			}
			
			obj[i].GetComponent<CanvasGroup>().interactable = mode;
			obj[i].GetComponent<CanvasGroup>().blocksRaycasts = mode;
		}
	}

	public static void getMousePosition(this GameObject obj){
		// This moves obj rather than returning a value. "Main Camera" is looked up by name on
		// every call. The z of 100 is the distance in front of the camera at which the screen
		// point becomes a world point.
		Camera mainCamera = GameObject.Find("Main Camera").GetComponent<Camera>();
		obj.transform.position =  mainCamera.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 100));
	}

	public static float getDistance(this GameObject obj, GameObject targetObj){

		// The Vector2 conversion drops z, so only the x-y plane counts. For example, (0,0,5) and
		// (3,4,0) give 5.
		return Vector2.Distance(obj.transform.position, targetObj.transform.position);
	}

	public static float getAlpha(this GameObject obj){
		return obj.GetComponent<CanvasGroup>().alpha;
	}

	public static float getAlpha(this GameObject[] obj)
    {
        // This returns the sum, not the average. Three objects at 1, 0.5 and 0 give 1.5, and an
        // empty array gives 0. Compare with obj.Length to test whether all are fully visible.
        float total = 0;
        for (int i = 0; i < obj.Length; i++)
        {
			total += obj[i].GetComponent<CanvasGroup>().alpha;
		}
		return total;
	}

	public static void setAlpha(this GameObject obj, float alpha)
	{
		// Unlike VisibleObj, this changes only alpha and expects the CanvasGroup to exist already.
		obj.GetComponent<CanvasGroup>().alpha = alpha;
	}

	public static void setAlpha(this GameObject[] obj, float alpha)
	{
		for (int i = 0; i < obj.Length; i++)
        {
			obj[i].GetComponent<CanvasGroup>().alpha = alpha;
		}
	}

	public static void SetRenderAlpha(this GameObject obj, float value)
	{
		// This is the CanvasRenderer's alpha, separate from the Image color's alpha. It is the
		// value that CrossFadeAlpha in FadeTo animates.
		obj.GetComponent<Image>().canvasRenderer.SetAlpha(value);
	}

	// Arrow Hand Function

	public static void arrowhandAnim(this GameObject obj, GameObject startPosObj, GameObject endPosObj, float time = 1f)
	{
		obj.SetActive(true);
		obj.transform.position = startPosObj.transform.position;
		// LoopType.loop jumps back to the start each cycle instead of reversing. The default cycle
		// is 1 second.
		iTween.MoveTo(obj, iTween.Hash("position", endPosObj.transform.position, "easeType", iTween.EaseType.linear, "loopType", iTween.LoopType.loop, "time", time));
	}

	// Fade Function
	public static void FadeTo(this GameObject obj, float startVal, float endVal, float time)
	{
		obj.SetActive(true);
		// The start alpha is set first so every fade begins from a known value. The final true
		// ignores Time.timeScale, so fades still run while the game is paused with a time scale of
		// 0.
		obj.GetComponent<Image>().canvasRenderer.SetAlpha(startVal);
		obj.GetComponent<Image>().CrossFadeAlpha(endVal, time, true);
	}

    public static void FadeTo(this GameObject[] obj, float startVal, float endVal, float time)
    {
        for (int i = 0; i < obj.Length; i++)
        {
			// Each element is activated and faded with the same start, end and duration.
			obj[i].SetActive(true);
			obj[i].GetComponent<Image>().canvasRenderer.SetAlpha(startVal);
			obj[i].GetComponent<Image>().CrossFadeAlpha(endVal, time, true);
		}	
    }
    // end of Fade Function

    // Move Functions
    public static void moveTo(this GameObject obj, GameObject startPosObj, GameObject endPosObj, float time)
	{
		// The object is activated and snapped to the start object, then tweens linearly to the end
		// object's world position as it stood at call time.
		obj.SetActive(true);
		obj.transform.position = startPosObj.transform.position;
		iTween.MoveTo(obj, iTween.Hash("position", endPosObj.transform.position, "easeType", iTween.EaseType.linear, "time", time));
	}

	public static void moveToEffect(this GameObject obj, GameObject startPosObj, GameObject endPosObj, iTween.EaseType easeType, float time)
	{
		obj.SetActive(true);
		obj.transform.position = startPosObj.transform.position;
		// This matches moveTo but lets the caller choose the ease curve.
		iTween.MoveTo(obj, iTween.Hash("position", endPosObj.transform.position, "easeType", easeType, "time", time));
	}

	public static void moveToEffect(this GameObject obj, GameObject startPosObj, GameObject endPosObj, iTween.EaseType easeType, float time, GameObject ScriptRef, string onComplete)
	{
		obj.SetActive(true);
		obj.transform.position = startPosObj.transform.position;
		// When the tween finishes, iTween calls the method named onComplete on ScriptRef.
		iTween.MoveTo(obj, iTween.Hash("position", endPosObj.transform.position, "easeType", easeType, "time", time, "onComplete", onComplete, "onCompleteTarget", ScriptRef));
	}

	public static void moveToEffect(this GameObject obj, GameObject startPosObj, GameObject endPosObj, iTween.EaseType easeType, float time, GameObject ScriptRef, string onComplete, int paramInt)
	{
		obj.SetActive(true);
		obj.transform.position = startPosObj.transform.position;
		// paramInt is passed as the argument of the onComplete method.
		iTween.MoveTo(obj, iTween.Hash("position", endPosObj.transform.position, "easeType", easeType, "time", time, "onComplete", onComplete, "onCompleteTarget", ScriptRef, "oncompleteparams", paramInt));
	}

	public static void moveTo(this GameObject obj, GameObject startPosObj, GameObject endPosObj, float time, GameObject ScriptRef, string onComplete)
	{
		obj.SetActive(true);
		obj.transform.position = startPosObj.transform.position;
		iTween.MoveTo(obj, iTween.Hash("position", endPosObj.transform.position, "easeType", iTween.EaseType.linear, "time", time, "onComplete", onComplete, "onCompleteTarget", ScriptRef));
	}

	public static void moveTo(this GameObject obj, GameObject startPosObj, GameObject endPosObj, float time, GameObject ScriptRef, string onComplete, int paramInt)
	{
		obj.SetActive(true);
		obj.transform.position = startPosObj.transform.position;
		iTween.MoveTo(obj, iTween.Hash("position", endPosObj.transform.position, "easeType", iTween.EaseType.linear, "time", time, "onComplete", onComplete, "onCompleteTarget", ScriptRef, "oncompleteparams", paramInt));
	}

	public static void moveTo(this GameObject obj, GameObject startPosObj, Vector3 Position, float time)
    {
        // Unlike the overloads that take an end object, this one does not activate the object.
        // resetObjPos passes obj itself as startPosObj, which makes the snap a no-op.
        obj.transform.position = startPosObj.transform.position;
        iTween.MoveTo(obj, iTween.Hash("position", Position, "easeType", iTween.EaseType.linear, "time", time));
    }

	public static void moveTo(this GameObject obj, GameObject startPosObj, float addX, float addY, float time)
    {
        obj.transform.position = startPosObj.transform.position;
        // The target is offset from the start object's position, and z is forced to 0. For
        // example, start (2,1,5) with addX 3 and addY -1 gives (5,0,0).
        Vector3 pos = new Vector3(obj.transform.position.x + addX, obj.transform.position.y + addY, 0);

		iTween.MoveTo(obj, iTween.Hash("position", pos, "easeType", iTween.EaseType.linear, "time", time));
    }

	public static void moveTo(this GameObject obj, GameObject startPosObj, Vector3 Position, float time, GameObject ScriptRef, string onComplete)
	{
		obj.transform.position = startPosObj.transform.position;
		// The Vector3 target tweens with a named completion method on ScriptRef.
		iTween.MoveTo(obj, iTween.Hash("position", Position, "easeType", iTween.EaseType.linear, "time", time, "onComplete", onComplete, "onCompleteTarget", ScriptRef));
	}
	// end of Move functions

    // Rotation Functions
    public static void RotateTo(this GameObject obj, GameObject startRotation, GameObject endRotation, float time)
    {
        obj.transform.rotation = startRotation.transform.rotation;
        // The end object's Euler angles, read at call time, are the target. The start rotation is
        // copied from startRotation first.
        iTween.RotateTo(obj, iTween.Hash("rotation", endRotation.transform.eulerAngles, "time", time));
    }

	public static void RotateTo(this GameObject obj, GameObject startRotation, GameObject endRotation, float time, GameObject ScriptRef, string onComplete)
	{
		obj.transform.rotation = startRotation.transform.rotation;
		iTween.RotateTo(obj, iTween.Hash("rotation", endRotation.transform.eulerAngles, "time", time, "onComplete", onComplete, "onCompleteTarget", ScriptRef));
	}

	public static void RotateTo(this GameObject obj, GameObject startRotation, GameObject endRotation, float time, GameObject ScriptRef, string onComplete, int paramInt)
	{
		obj.transform.rotation = startRotation.transform.rotation;
		iTween.RotateTo(obj, iTween.Hash("rotation", endRotation.transform.eulerAngles, "time", time, "onComplete", onComplete, "onCompleteTarget", ScriptRef, "oncompleteparams", paramInt));
	}
	// end of Rotation functions

    // Scale Functions
    public static void scaleTo(this GameObject obj, float x, float y, float z, float time)
    {
        // No start scale is set, so the tween runs from the current localScale.
        iTween.ScaleTo(obj, iTween.Hash("scale", new Vector3(x, y, z), "easeType", iTween.EaseType.linear, "time", time));
    }

	public static void scaleToLoop(this GameObject obj, float x, float y, float z, float time)
    {
        // The scale goes back and forth between the current scale and the target without end,
        // until iTween.Stop is called on the object.
        iTween.ScaleTo(obj, iTween.Hash("scale", new Vector3(x, y, z), "easeType", iTween.EaseType.linear, "loopType", iTween.LoopType.pingPong ,"time", time));
    }

	public static void scaleTo(this GameObject obj, float x, float y, float z, float time, GameObject ScriptRef, string onComplete)
	{
		// The overloads with ScriptRef call the named method on it when the scale tween ends. The
		// one with paramInt passes that int along.
		iTween.ScaleTo(obj, iTween.Hash("scale", new Vector3(x, y, z), "easeType", iTween.EaseType.linear, "time", time, "onComplete", onComplete, "onCompleteTarget", ScriptRef));
	}

	public static void scaleTo(this GameObject obj, float x, float y, float z, float time, GameObject ScriptRef, string onComplete, int paramInt)
	{
		iTween.ScaleTo(obj, iTween.Hash("scale", new Vector3(x, y, z), "easeType", iTween.EaseType.linear, "time", time, "onComplete", onComplete, "onCompleteTarget", ScriptRef, "oncompleteparams", paramInt));
	}

    public static void HideHand(this GameObject obj)
	{
		// Stopping every iTween on the object first keeps looping tweens from arrowhandAnim or
		// moveToLoop from running on while it is hidden.
		iTween.Stop(obj);
        obj.SetActive(false);
	}
	// end of Scale Functions

	public static int[] GenerateRandArray(this int[] ary, int maxN = 0)
    {
        // This writes a random permutation of 0..size-1 into the first size slots by drawing from
        // a pool without replacement. A maxN of 0 means use the whole array, and maxN must not
        // exceed ary.Length. For example, size 3 might give {2,0,1}. Slots past maxN are
        // untouched, and the same array is returned.
        int size = 0, RandN = 0;
        if(maxN == 0)
            size = ary.Length;
        else
            size = maxN;
        List<int> pool = new List<int>();
        for (int m = 0; m < size; m++)
            pool.Add(m);
        
        for (int n = 0; n < size; n++)
        {
            RandN = UnityEngine.Random.Range(0, pool.Count);
            ary[n] = pool[RandN];
            pool.RemoveAt(RandN);
        }
        return ary;
    }

    public static int[] ShuffleArray(this int[] ary)
    {
        int randN;

        int Len = ary.Length;

        // The values are copied into a pool and then drawn back at random without replacement, so
        // duplicates survive. The array is shuffled in place and also returned.
        List<int> tempList = new List<int>();

        for (int i = 0; i < Len; i++)
        {
            tempList.Add(ary[i]);
        }


        for (int i = 0; i < Len; i++)
        {
            randN = UnityEngine.Random.Range(0, tempList.Count);
            ary[i] = tempList[randN];
            tempList.RemoveAt(randN);
        }

        return ary;
    }



    // Sprite Functions
    public static GameObject SetSprite(this GameObject obj, Sprite spr, float ratio = 100.0f, bool visible = true)
    {
        float width = 0;
        float height = 0;

        obj.GetComponent<Image>().sprite = spr;
        // Sprite bounds are in world units, which are pixels divided by pixels per unit. A 256×128
        // px sprite at 100 pixels per unit has bounds 2.56×1.28, so ratio 100 gives a sizeDelta of
        // 256×128.
        width = spr.bounds.size.x * ratio;
        height = spr.bounds.size.y * ratio;
        obj.GetComponent<RectTransform>().sizeDelta = new Vector2(width, height);
        obj.SetActive(visible);
        return obj;
    }

	public static GameObject ChangSprite(this GameObject obj, Sprite spr)
	{
		float width = 0;
		float height = 0;

		obj.GetComponent<Image>().sprite = spr;
		// This uses the same sizing as SetSprite with a fixed ratio of 100, and it leaves the
		// active state unchanged.
		width = spr.bounds.size.x * 100.0f;
		height = spr.bounds.size.y * 100.0f;
		obj.GetComponent<RectTransform>().sizeDelta = new Vector2(width, height);
		return obj;
	}

	 public static GameObject[] SetSprite(this GameObject[] obj, Sprite spr, float ratio = 100.0f, bool visible = true)
    {
        float width = 0;
        float height = 0;

        for (int i = 0; i < obj.Length; i++)
        {
            // Every element gets the same sprite and size, and the same active state.
            obj[i].GetComponent<Image>().sprite = spr;
            width = spr.bounds.size.x * ratio;
            height = spr.bounds.size.y * ratio;
            obj[i].GetComponent<RectTransform>().sizeDelta = new Vector2(width, height);
            obj[i].SetActive(visible);
        }
        return obj;
    }

	public static Sprite GetSprite(this GameObject obj)
    {
		return obj.GetComponent<Image>().sprite;
	}
    // end of Sprite Functions

    // Scale Functions
    public static float SetRange(this GameObject obj, float Value, float orgStartLimit, float orgEndLimit)
    {
        // This rescales Value to 0..1 over the original range, with no clamping. For example, 15
        // in 10..20 gives 0.5, and 25 gives 1.5. Equal limits divide by zero, which for floats
        // gives infinity or NaN.
        return (Value - orgStartLimit) * 1 / (orgEndLimit - orgStartLimit);
    }

    public static float SetRange(this GameObject obj, float Value, float orgStartLimit, float orgEndLimit,
                                float newStartLimit, float newEndLimit)
    {
        // This maps Value linearly from one range to another. For example, 15 from 10..20 to
        // 0..100 gives 50.
        return newStartLimit + ((Value - orgStartLimit) * (newEndLimit - newStartLimit) / (orgEndLimit - orgStartLimit));
    }




    public static Vector3 GetScale(this GameObject obj)
    {
        return obj.transform.localScale;
    }

    public static Vector3 GetScale(this GameObject[] obj)
    {
        Vector3 total = Vector3.zero;
        for (int i = 0; i < obj.Length; i++)
        {
            // This is a component-wise sum. Scales (1,1,1) and (0.5,0.5,1) give (1.5,1.5,2).
            total = new Vector3(total.x + obj[i].transform.localScale.x, total.y + obj[i].transform.localScale.y, total.z + obj[i].transform.localScale.z);
        }
        return total;
    }

    public static void SetScale(this GameObject obj, float scaleValue)
    {
        obj.transform.localScale = new Vector3(scaleValue, scaleValue, scaleValue);
    }

    public static void SetScale(this GameObject obj, float scaleValueX, float scaleValueY, float scaleValueZ)
    {
        obj.transform.localScale = new Vector3(scaleValueX, scaleValueY, scaleValueZ);
    }

    public static void SetScale(this GameObject obj, GameObject targetObj)
    {
        obj.transform.localScale = targetObj.transform.localScale;
    }
    // end of Scale Functions


    // Rotation Functions
    public static void SetRotation(this GameObject obj, float rotValueX, float rotValueY, float rotValueZ)
    {
        // The angles are Euler degrees applied as a world rotation.
        obj.transform.rotation = Quaternion.Euler(new Vector3(rotValueX, rotValueY, rotValueZ));
    }

    public static void SetRotation(this GameObject obj, GameObject targetObj)
    {
        obj.transform.rotation = targetObj.transform.rotation;
    }
    // end of Rotation functions

    // Position Functions
    public static void SetPosition(this GameObject obj, Vector3 Pos)
    {
        obj.transform.position = Pos;
    }

    public static void SetPosition(this GameObject obj, GameObject targetObj)
    {
        obj.transform.position = targetObj.transform.position;
    }

    public static void SetPosition(this GameObject obj, float posX, float posY, float posZ)
    {
        obj.transform.position = new Vector3(posX, posY, posZ);
    }

    public static void SetLocalPosition(this GameObject obj, Vector3 Pos)
    {
        // Local positions are relative to the parent transform, unlike the world-space SetPosition
        // overloads above.
        obj.transform.localPosition = Pos;
    }

    public static void SetLocalPosition(this GameObject obj, float posX, float posY, float posZ)
    {
        obj.transform.localPosition = new Vector3(posX, posY, posZ);
    }

    public static void SetLocalPosition(this GameObject obj, GameObject targetObj)
    {
        obj.transform.localPosition = targetObj.transform.localPosition;
    }

	public static Vector3 GetLocalPosition(this GameObject obj)
    {
		return obj.transform.localPosition;
    }

	public static Vector3 GetPosition(this GameObject obj)
	{
		return obj.transform.position;
	}

	public static void SetPositionAndVisible(this GameObject obj, GameObject targetObj, bool visible = true)
    {
        // EnableDrag is applied to targetObj, not obj, and adds a CanvasGroup to targetObj if it
        // has none.
        obj.transform.position = targetObj.transform.position;
        obj.SetActive(visible);
		EnableDrag(targetObj, true);
    }
	
	public static void popUp(this GameObject obj, float StartScale = 0, float endScale = 1, float time = 1)
	{
		obj.SetActive(true);
        obj.transform.localScale = new Vector3(StartScale, StartScale, StartScale);
        // The spring ease overshoots endScale before settling. By default the object grows from 0
        // to 1 in 1 second.
        iTween.ScaleTo(obj, iTween.Hash("scale", new Vector3(endScale, endScale, endScale), "easeType", iTween.EaseType.spring, "time", time));
	}

	public static void popUp(this GameObject obj, float StartScale, float endScale, float time, GameObject ScriptRef, string onComplete)
    {
        obj.SetActive(true);
        obj.transform.localScale = new Vector3(StartScale, StartScale, StartScale);
        // When the pop finishes, iTween calls the method named onComplete on ScriptRef.
        iTween.ScaleTo(obj, iTween.Hash("scale", new Vector3(endScale, endScale, endScale), "easeType", iTween.EaseType.spring, "time", time, "oncompletetarget", ScriptRef, "oncomplete", onComplete));
    }

	public static void popUp(this GameObject obj, float StartScale, float endScale, float time, GameObject ScriptRef, string onComplete, int paramInt)
    {
        obj.SetActive(true);
        obj.transform.localScale = new Vector3(StartScale, StartScale, StartScale);
        iTween.ScaleTo(obj, iTween.Hash("scale", new Vector3(endScale, endScale, endScale), "easeType", iTween.EaseType.spring, "time", time, "oncompletetarget", ScriptRef, "oncomplete", onComplete, "oncompleteparams", paramInt));
    }
	// end of Position Functions

    // Get Objects From GameObject Group
    public static void getObjectsFromGroup(this GameObject[] obj, GameObject objGroup)
    {
        // The array must have at least as many slots as objGroup has children. Children are stored
        // in sibling order.
        for (int i = 0; i < objGroup.transform.childCount; i++)
        {
            obj[i] = objGroup.transform.GetChild(i).gameObject;
        }
    }

	public static void getObjectsFromGroup(this GameObject obj, GameObject[] objArr)
    {
        // This fills objArr from obj's children in sibling order, so objArr needs at least
        // childCount slots.
        for (int i = 0; i < obj.transform.childCount; i++)
        {
            objArr[i] = obj.transform.GetChild(i).gameObject;
        }
    }

	public static int Length(this GameObject obj)
	{
		// This counts the object's direct children, not grandchildren.
		return obj.transform.childCount;
	}
    // end of Get Objects From GameObject Group

    // Animation Fucntions
    public static void Play(this GameObject obj, string StateName, bool Visible = true)
    {
        obj.SetActive(Visible);
        obj.GetComponent<Animator>().enabled = true;
        // Enabling the Animator and playing on layer 0 at normalized time 0 restarts the state
        // from its beginning, even if it is already playing.
        obj.GetComponent<Animator>().Play(StateName, 0, 0);
    }

    public static void EnableAnimation(this GameObject obj, bool mode = true)
    {
        // Disabling the Animator freezes the object in its current pose.
        obj.GetComponent<Animator>().enabled = mode;
    }

    public static void EnableAnimation(this GameObject[] obj, bool mode = true)
    {
        for (int i = 0; i < obj.Length; i++)
        {
            obj[i].GetComponent<Animator>().enabled = mode;
        }
    }
    // end of Animation Functions

	// Collision Function
    public static bool CheckHit(this GameObject obj, GameObject targetObj, float maxX, float maxY)
    {
		float ValX = obj.transform.position.x;
        float tarValX = targetObj.transform.position.x;
        float ValY = obj.transform.position.y;
        float tarValY = targetObj.transform.position.y;

        // This is an axis-aligned test on world x and y with strict limits. Objects at (0,0) and
        // (3,1) with maxX 4 and maxY 1 give dx 3 < 4 but dy 1 < 1 fails, so the result is false.
        float resultValX = Mathf.Abs(tarValX - ValX);
        float resultValY = Mathf.Abs(tarValY - ValY);

        if ((resultValX < maxX) && (resultValY < maxY))
        {
            return true;
        }
        return false;
	}

	public static void SetPivot(this GameObject obj, GameObject targetObj)
	{
		// Only the pivot is copied. The rect moves on screen because its position stays tied to
		// the pivot.
		obj.GetComponent<RectTransform>().pivot = targetObj.GetComponent<RectTransform>().pivot;
	}

	public static void SetColor(this GameObject obj, Color targetColor)
	{
		obj.GetComponent<Image>().color = targetColor;
	}

	public static Color GetColor(this GameObject obj)
	{
		return obj.GetComponent<Image>().color;
	}

    public static void Active(this GameObject obj, bool mode = false)
	{
		// With no argument, mode is false, so a bare call hides the object.
		obj.SetActive(mode);
	}

    public static void Active(this GameObject[] obj, bool mode = false)
    {
        for (int i = 0; i < obj.Length; i++)
        {
			// Null entries are skipped, unlike the other array helpers here.
			if(obj[i] != null)
            	obj[i].SetActive(mode);
        }
    }
    // end of Collision

    // Reset Object Position
    public static void resetObjPos(this GameObject obj, Vector3 Position, bool HideAfterAnim = false)
    {
        // CustomDrag's OnEndDrag uses this to glide a dropped object back. Since obj is its own
        // start object, the 0.3-second linear tween begins where the object was dropped.
        if (HideAfterAnim)
            obj.moveTo(obj, Position, 0.3f);
        else
            obj.moveTo(obj, Position, 0.3f);
    }
    // end of Reset Object Position
    public static void BoolControl(this bool[] obj, bool mode)
    {
        for (int i = 0; i < obj.Length; i++)
            obj[i] = mode;
    }

    public static bool[] CheckLevels(this bool[] obj, string levelName)
    {
        // The saved string is read one character per slot: '0' gives false and any other character
        // gives true. For example, "101" gives true, false, true. A missing key yields an empty
        // string and leaves the array unchanged. The string must not be longer than the array, and
        // slots past its length keep their values.
        string saved = PlayerPrefs.GetString(levelName);
        for (int i = 0; i < saved.Length; i++)
        {
            if (saved[i] == '0')
                obj[i] = false;
            else
                obj[i] = true;
        }
        return obj;
    }

    public static bool NameCheck(this GameObject obj)
    {
        int number;
        // This is true only if the whole name parses as an Int32. "12" passes, but "12-3" does
        // not, even though CustomDrag reads ids from such names.
        if (Int32.TryParse(obj.name, out number))
        {
            return true;
        }
        return false;
    }

	public static void ValueUpdate(this GameObject obj, float fromValue, float toValue, float time, GameObject ScriptRef, string onUpdate, string onComplete)
	{
		// iTween calls onUpdate on ScriptRef each frame with the current float, moving linearly
		// from fromValue to toValue, and calls onComplete on it at the end. obj only hosts the
		// tween.
		iTween.ValueTo(obj, iTween.Hash("from", fromValue, "to", toValue, "time", time, "onupdatetarget", ScriptRef, "onupdate", onUpdate, "easetype", iTween.EaseType.linear, "oncompletetarget", ScriptRef, "oncomplete", onComplete));
	}

	public static void ValueUpdate(this GameObject obj, float fromValue, float toValue, float time, GameObject ScriptRef, string onUpdate)
	{
		// This overload has no completion callback. Only onUpdate receives the values.
		iTween.ValueTo(obj, iTween.Hash("from", fromValue, "to", toValue, "time", time, "onupdatetarget", ScriptRef, "onupdate", onUpdate, "easetype", iTween.EaseType.linear));
	}

	public static void ObjectOffset(this GameObject obj, float x = 0, float y = 0)
	{
		// The shift is in world x and y, and z keeps its value.
		Vector3 tempPos = obj.GetPosition();
		tempPos.x += x;
		tempPos.y += y;
		obj.SetPosition(tempPos);
	}

	public static void FillValue(this GameObject obj, float fillValue = 1)
	{
		// fillAmount runs from 0 to 1 and shows only when the Image type is Filled.
		obj.GetComponent<Image>().fillAmount = fillValue;
	}

	public static void PlayRewardParticle(this GameObject obj)
	{
		// "Reward Particle" must be an active scene object, since GameObject.Find skips inactive
		// ones. It is moved to obj's world position before playing.
		GameObject tempObj = GameObject.Find("Reward Particle"); // Ref
		ParticleSystem rewardParticle = GameObject.Find("Reward Particle").GetComponent<ParticleSystem>(); // Ref
		tempObj.SetPosition(obj);
        rewardParticle.Play();
	}
}
