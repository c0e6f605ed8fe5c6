/*
 * Draws one screen-space damage arrow per inflictor transform, rotated around the screen centre by
 * the horizontal angle from the player's facing to that inflictor. All arrows share a single hit
 * time, m_LastInflictorTime, which Update resets when TEST is ticked; that time drives both a
 * brief size pulse and a slower alpha fade.
 */
using UnityEngine;

public class ArrowDamageManager : MonoBehaviour {
    public Texture arrowTexture;
    public Color arrowColor = new Color(0.8f, 0f, 0f, 0f);
    public float arrowScale = 0.083f;
    public float arrowAngleOffset = -135f;
    public float arrowVisibleDuration = 1.5f;
    public float arrowShakeDuration = 0.125f;
    public Transform[] damageInflictorTransform = new Transform[0];
    protected float m_LastInflictorTime;
    public Transform playerTransform;
    public bool TEST;
    public bool TEST2;

    private void OnGUI() {
        this.DrawDamageArrow();
    }

    private void DrawDamageArrow() {
        for (int i = 0; i < this.damageInflictorTransform.Length; i++) {
            Vector2 pivot = new Vector2((Screen.width * 0.5f), (Screen.height * 0.5f));
            float angle = vp_3DUtility.LookAtAngleHorizontal(this.playerTransform.position, this.playerTransform.forward, this.damageInflictorTransform[i].position) + this.arrowAngleOffset;
            float size = Screen.width * this.arrowScale;
            // Runs from 1 at the hit to 0 after arrowShakeDuration; Lerp clamps older hits to 0
            // rather than negative.
            float visibility = (this.arrowShakeDuration - (Time.time - this.m_LastInflictorTime)) / this.arrowShakeDuration;
            visibility = Mathf.Lerp(0f, 1f, visibility);
            // Integer division: at 1920 wide the peak pulse adds 19 pixels.
            size += (Screen.width / 100) * visibility;
            // Alpha fade: 0.75s after a hit with arrowVisibleDuration 1.5 gives 0.5.
            float f = (this.arrowVisibleDuration - (Time.time - this.m_LastInflictorTime)) / this.arrowVisibleDuration;
            f = Mathf.Lerp(0f, 1f, f);
            this.arrowColor = new Color(0.8f, 0f, 0f, f);
            // Saved and restored below so each arrow's rotation does not stack onto the next.
            Matrix4x4 matrix = GUI.matrix;
            GUIUtility.RotateAroundPivot(angle, pivot);
            GUI.color = this.arrowColor;
            GUI.DrawTexture(new Rect(pivot.x, pivot.y, size, size), this.arrowTexture);
            GUI.matrix = matrix;
        }
    }

    private void Update() {
        if (this.TEST) {
            this.TEST = false;
            this.m_LastInflictorTime = Time.time;
        }
    }
}
