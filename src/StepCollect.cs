/*
 * Shows one of steps at a time and moves forward or back through them. The index starts at the
 * first step found active, wraps forward when isRecycle is set, and otherwise stops one past
 * either end.
 */
using UnityEngine;

public class StepCollect : MonoBehaviour {

    public GameObject[] steps;
    public bool isRecycle;
    GameObject m_active;
    int m_stepIndex;

    public GameObject active {
        get {
            return m_active;
        }
    }

    public int stepIndex
    {
        get
        {
            return m_stepIndex;
        }
    }

    void Start () {
	    for(int i = 0; i < steps.Length; i++)
        {
            if (steps[i].activeSelf)
            {
                m_active = steps[i];
                m_stepIndex = i;
                break;
            }

        }
	}
	
    public void NextStep()
    {
        m_stepIndex++;
        if (isRecycle)
        {
            if(m_stepIndex >= steps.Length)
            {
                m_stepIndex = 0;
            }
        }
        else
        {
            if (m_stepIndex >= steps.Length)
            {
                // Holds at steps.Length and leaves the last step shown; with 3 steps, index 2 goes
                // to 3 and then stays at 3.
                m_stepIndex = steps.Length;
                return;
            }
        }
        GameObject step = steps[m_stepIndex];
        step.SetActive(true);

        // The new step is shown before the old one is hidden, and the hide is skipped when both
        // are the same object, so wrapping onto the current step keeps it visible.
        if (m_active && m_active != step)
        {
            m_active.SetActive(false);
        }
        m_active = step;
    }

    public void PrevStep()
    {
        m_stepIndex--;
        if (isRecycle)
        {
            if (m_stepIndex < 0)
            {
                // Going back clamps at 0 instead of wrapping, even when isRecycle is set.
                m_stepIndex = 0;
            }
        }
        else
        {
            if (m_stepIndex < 0)
            {
                m_stepIndex = -1;
                return;
            }
        }
        GameObject step = steps[m_stepIndex];
        step.SetActive(true);
        if (m_active && m_active != step)
        {
            m_active.SetActive(false);
        }
        m_active = step;
    }

    public bool IsOver()
    {
        // With 3 steps, this is true at index 2, 3 or -1.
        return m_stepIndex + 1 >= steps.Length || m_stepIndex < 0;
    }

}
