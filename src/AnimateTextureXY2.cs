/*
 * Plays a sprite-sheet animation by sliding the material's texture offset over a grid of framesX
 * by framesY cells, one cell every freq seconds. Start waits preWait seconds, shows cell (0,0) and
 * sets running; Update then walks the cells row by row, and at the end of the grid either loops,
 * reverses (pingPong) or stops and hides the renderer (triggerOnce). SetRun and Reset let other
 * code restart or pause the cycle. Visibility callbacks disable the component off screen so Update
 * stops while nothing can see it.
 */
using UnityEngine;

using System;

using System.Collections;

[Serializable]
public class AnimateTextureXY2 : MonoBehaviour
{
    private Transform myTransform;
    public bool pingPong;
    public float preWait;
    public bool triggerOnce;
    public bool playSound;
    public bool running;
    public float framesX;
    public float framesY;
    public float freq;
    private float steprateX;
    private float steprateY;
    private float stepTime;
    private float stepTimeX;
    private float stepTimeY;
    private bool bounceDirection;
    public AnimateTextureXY2()
    {
    }

    public virtual new IEnumerator Start()
    {
        myTransform = transform;
        // Cell size as a fraction of the texture, e.g. framesX 4 gives 0.25 per column; computed
        // before the wait so ImagePos can use it at once.
        steprateX = 1 / framesX;
        steprateY = 1 / framesY;
        yield return new WaitForSeconds(preWait);
        ImagePos(0, 0);
        running = true;
        if (playSound)
            audio.Play();
    }

    public virtual new void Update()
    {
        if (running)
        {
            stepTime += Time.deltaTime;
            // Only moves a frame once more than freq seconds have piled up; the leftover time is
            // kept below, so uneven frame times average out.
            if (!(stepTime <= freq))
            {
                if (!bounceDirection)
                {
                    stepTimeX += 1;
                    if (!(stepTimeX < framesX))
                    {
                        stepTimeX = 0;
                        stepTimeY += 1;
                        if (!(stepTimeY < framesY))
                        {
                            if (pingPong)
                            {
                                // Reverse play starts one column before the last, so the final
                                // cell is not shown twice; with framesX 4 the next cell is column
                                // 2 of the last row.
                                stepTimeX = framesX - 2;
                                stepTimeY = framesY - 1;
                                bounceDirection = true;
                            }
                            else if (triggerOnce)
                            {
                                running = false;
                                StartCoroutine_Auto(ExitAnimation());
                            }
                            else
                                stepTimeY = 0;
                        }
                    }
                }
                else
                {
                    stepTimeX -= 1;
                    if (!(stepTimeX >= 0))
                    {
                        stepTimeX = framesX - 1;
                        stepTimeY -= 1;
                        if (!(stepTimeY >= 0))
                        {
                            // Reached the first row going backward: stop and hide, or turn forward
                            // again at column 1 so cell (0,0) is not repeated.
                            if (triggerOnce)
                            {
                                running = false;
                                StartCoroutine_Auto(ExitAnimation());
                            }
                            else
                            {
                                stepTimeX = 1;
                                stepTimeY = 0;
                                bounceDirection = false;
                            }
                        }
                    }
                }
                // Skipped once a one-shot run has ended, so the out-of-range indices are never
                // applied to the texture.
                if (running)
                {
                    ImagePos(stepTimeX, stepTimeY);
                    stepTime -= freq;
                }
            }
        }
    }

    /// <summary>
    /// Coroutine, so callers must start it; reset clears the position first, then after pause
    /// seconds the renderer is shown and running set.
    /// </summary>
    public virtual new IEnumerator SetRun(bool enableRun, float pause, bool setTriggerOnce, bool reset)
    {
        if (reset)
            Reset();
        yield return new WaitForSeconds(pause);
        myTransform.renderer.enabled = true;
        triggerOnce = setTriggerOnce;
        running = enableRun;
    }

    public virtual new void Reset()
    {
        bounceDirection = false;
        running = false;
        stepTimeX = 0;
        stepTimeY = 0;
    }

    public virtual new void ImagePos(float x, float y)
    {
        // Y is flipped because texture offsets count from the bottom; e.g. framesY 2 and row 0
        // give offset 0.5, the top half.
        myTransform.renderer.material.mainTextureOffset = new Vector2(steprateX * x, steprateY * (framesY - 1 - y));
    }

    public virtual new void OnBecameVisible()
    {
        // Re-enables only a running animation; a stopped one stays disabled.
        if (running)
            enabled = true;
    }

    public virtual new void OnBecameInvisible()
    {
        enabled = false;
    }

    public virtual new IEnumerator ExitAnimation()
    {
        yield return new WaitForSeconds(0.10f);
        myTransform.renderer.enabled = false;
    }

    public virtual new void Main()
    {
    }
}
