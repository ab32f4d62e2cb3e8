/*
 * Pops an object in with a spring-like scale, holds it, then shrinks and destroys it. Update runs
 * two steps: step 0 springs the scale toward 1 for 4 seconds, and step 1 shrinks it by 1 per
 * second for half a second and then destroys the object.
 */
using UnityEngine;

public class ExclamationScript : MonoBehaviour
{

    float m_Scale;
    float ScaleSpeed;
    private float m_TargetScale = 1.0f;
    int TaskIndex;
    float TaskCount;
    GameObject obj;

    /// <summary>
    /// Switching steps also resets the step timer.
    /// </summary>
    private void SetTask(int n)
    {
        TaskIndex = n;
        TaskCount = 0;
    }
    // Use this for initialization
    void Start()
    {
        m_Scale = 0;
        m_TargetScale = 1.0f;
        ScaleSpeed = 0f;
        TaskIndex = 0;
        TaskCount = 0f;
        m_Scale = 0;
        transform.localScale = new Vector3(m_Scale, m_Scale, m_Scale);
    }

    // Update is called once per frame
    private void Update()
    {
        switch (TaskIndex)
        {
            case 0://出現中
                //バネの強さ
                float dx = m_TargetScale - m_Scale;
                float acell = dx * Time.deltaTime;
                ScaleSpeed += acell;

                m_Scale += ScaleSpeed;

                //摩擦
                ScaleSpeed *= 0.9f;

                TaskCount += Time.deltaTime;
                if (TaskCount > 4f)
                {
                    SetTask(1);
                }
                break;
            case 1://消える
                // Shrinks from the current scale, so a scale near 1 ends near 0.5 before the
                // object is destroyed.
                m_Scale -= Time.deltaTime;
                TaskCount += Time.deltaTime;
                if (TaskCount > 0.5f)
                {
                    Destroy(gameObject);
                    Destroy(this);
                    return;
                }
                break;
        }
        // A floor of 0.01 keeps the scale above zero during both steps.
        if (m_Scale < 0.01f)
        {
            m_Scale = 0.01f;
        }
        transform.localScale = new Vector3(m_Scale, m_Scale, m_Scale);
    }
}
