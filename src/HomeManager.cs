/*
 * Animates a home screen. The title pops in after 0.3 seconds and then bobs. Each moveObjs entry
 * bounces to its matching endPoses entry one after another and then floats. Once all have started,
 * a random child particle system of particleP plays every 0.2 seconds. EnableFloating records the
 * resting height that Update floats each object around.
 */
using UnityEngine;
using System.Collections;

public class HomeManager : MonoBehaviour
{
    public GameObject Title;
    public GameObject particleP;
    public bool isTitleAnim;
    public GameObject[] moveObjs;
    public GameObject[] endPoses;
    public float[] nextMoveObjDelayies;
    public ParticleSystem[] particles;

    private float posY;
    private float[] floatYs;
    private bool[] isfloatAnim;

    // Use this for initialization
    void Start ()
    {
        if (isTitleAnim)
        {
            if (Title != null)
            {
                Title.SetScale(0);
                posY = Title.GetPosition().y;
            }
            Invoke("AnimateIntro",0.3f);
        }
        // for Moving Title And Character
        if(moveObjs.Length>0)
        {
            floatYs = new float[moveObjs.Length];
            isfloatAnim = new bool[moveObjs.Length];
            StartCoroutine(StartMoveObjsMove());
        }

        if(particleP !=null)
        {
            // The loop reads child i, so Length() must not exceed particleP's child count.
            particles = new ParticleSystem[particleP.Length()];
            for (int i = 0; i < particles.Length; i++)
            {
                particles[i] = particleP.transform.GetChild(i).GetComponent<ParticleSystem>();
            }
        }  
    }
    IEnumerator StartMoveObjsMove()
    {
        // endPoses and nextMoveObjDelayies are indexed with the same i as moveObjs and need at
        // least as many entries.
        for (int i=0; i<moveObjs.Length;i++)
        {
            moveObjs[i].moveToEffect(moveObjs[i], endPoses[i], iTween.EaseType.easeOutBounce, 1.5f, gameObject, "EnableFloating", i);
            yield return new WaitForSeconds(nextMoveObjDelayies[i]);
        }
        if(particles.Length > 0)
        InvokeRepeating("ParticleControl", 0.2f, 0.2f);
    }
    void ParticleControl()
    {
        // Random.Range with int bounds excludes the maximum, giving indices 0 to Length - 1.
        particles[Random.Range(0, particles.Length)].Play();
    }
    void AnimateIntro()
    {
        if (Title != null)
        {
            Title.popUp(0,1,1.5f);
        }
    }
    void EnableFloating(int n)
    {
        floatYs[n] = moveObjs[n].GetPosition().y;
        isfloatAnim[n] = true;
    }
    void Update ()
    {
        if (isTitleAnim && Title != null)
        Title.SetPosition(Title.GetPosition().x, posY + 0.2f * Mathf.Sin(2 * Time.time), Title.GetPosition().z);
        for (int i = 0; i < moveObjs.Length; i++)
        {
            // isfloatAnim is allocated whenever moveObjs is non-empty, and only then does this
            // loop body run.
            if(isfloatAnim.Length>0)
            {
                if(isfloatAnim[i])
                moveObjs[i].SetPosition(moveObjs[i].GetPosition().x, floatYs[i] + 0.5f * Mathf.Sin(2 * Time.time), moveObjs[i].GetPosition().z);
            }
        }
    }
}
