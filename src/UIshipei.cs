using UnityEngine;

public class UIshipei : MonoBehaviour {
    public float kuan;
    public float gao;
    public Transform renwu;
    public Transform renwuout;
    public Transform renwupos;
    public Transform shitou;

    private float juli;
    private float kuangaobi;
    private float renwuoutX;
    private bool shipeiguo;
    void OnEnable()
    {
        if (shipeiguo)
        {
            return;
        }
        shipeiguo = true;
        kuan = Screen.width;
        gao = Screen.height;
        kuangaobi = kuan / gao;
        // Shifts by how far the aspect ratio falls below 2.2222223. Example: 1920x1080 gives
        // 1.7778, so juli is 0.4444. renwu then moves 0.4444 right and shitou's X scale shrinks by
        // 0.2469. This runs on the first enable only, so the shift is not applied twice.
        juli = 2.2222223f - kuangaobi;
        renwu.position = new Vector3(renwu.position.x + juli, renwu.position.y, renwu.position.z);
        if (juli == 0)
        {

        }
        else
        {
            shitou.localScale = new Vector3(shitou.localScale.x - juli / 1.8f, shitou.localScale.y, shitou.localScale.z);
        }
        renwuoutX = renwu.position.x;
        renwuout.position = new Vector3(renwuoutX, renwuout.position.y, renwuout.position.z);
        renwupos.position = new Vector3(renwu.position.x, renwupos.position.y, renwupos.position.z);
    }
}
