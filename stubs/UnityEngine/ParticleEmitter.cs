// Stand-in for Unity's legacy ParticleEmitter and ParticleAnimator (UnityEngine): counts live particles; autodestruct removes spent emitters.
namespace UnityEngine
{
    public class ParticleEmitter : Component
    {
        // Unity's defaults for a new emitter: 50 particles a second living 3 seconds.
        private const float Energy = 3f;
        private const float EmissionRate = 50f;

        private int liveCount;
        private float diesAt;
        private float emitCarry;
        internal bool hasEmitted;

        public ParticleEmitter() { }

        // Continuous emission while true.
        public bool emit { get; set; } = true;

        internal int particleCount => liveCount;

        // One burst of Unity's default emission count.
        public void Emit() => Emit((int)EmissionRate);

        private void Emit(int count)
        {
            if (count <= 0) return;
            liveCount += count;
            diesAt = Time.time + Energy;
            hasEmitted = true;
        }

        internal override void EngineUpdate()
        {
            if (liveCount > 0 && Time.time >= diesAt) liveCount = 0;
            if (!emit) { emitCarry = 0f; return; }
            emitCarry += EmissionRate * Time.deltaTime;
            int n = (int)emitCarry;
            emitCarry -= n;
            Emit(n);
        }
    }

    public class ParticleAnimator : Component
    {
        public ParticleAnimator() { }

        // When set, the GameObject is destroyed once its emitter has emitted and no particle is left.
        public bool autodestruct { get; set; }

        internal override void EngineUpdate()
        {
            if (!autodestruct) return;
            var emitter = GetComponent<ParticleEmitter>();
            if (emitter != null && emitter.hasEmitted && emitter.particleCount == 0)
                Object.Destroy(gameObject);
        }
    }
}
