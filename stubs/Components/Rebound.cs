// Stand-in for Facebook's Rebound spring library (a Java library): a damped spring stepped frame by frame on
// the caller's UI loop until it rests, calling its listeners as it moves.
using System;
using System.Collections.Generic;
using System.Threading;

namespace Com.Facebook.Rebound
{
    public interface ISpringListener
    {
        void OnSpringUpdate(Spring spring);
        void OnSpringAtRest(Spring spring);
        void OnSpringActivate(Spring spring);
        void OnSpringEndStateChange(Spring spring);
    }

    public class SpringConfig
    {
        public double Tension;
        public double Friction;

        public SpringConfig(double tension, double friction)
        {
            Tension = tension;
            Friction = friction;
        }

        // Origami's slider values converted to physical tension and friction.
        public static SpringConfig FromOrigamiTensionAndFriction(double tension, double friction)
        {
            return new SpringConfig(tension == 0 ? 0 : (tension - 30) * 3.62 + 194, friction == 0 ? 0 : (friction - 8) * 3 + 25);
        }
    }

    public class SpringSystem
    {
        // A spring that never rests (no friction) stops being stepped after this many frames.
        const int MaxFrames = 1000;
        readonly List<Spring> active = new List<Spring>();
        SynchronizationContext loop;
        bool scheduled;
        int frames;

        public static SpringSystem Create() => new SpringSystem();

        public Spring CreateSpring() => new Spring(this);

        internal void Activate(Spring spring)
        {
            if (!active.Contains(spring))
                active.Add(spring);
            frames = 0;
            loop = SynchronizationContext.Current ?? loop;
            if (scheduled)
                return;
            scheduled = true;
            if (loop == null)
                while (scheduled)
                    Frame();
            else
                loop.Post(_ => Frame(), null);
        }

        // One frame (1/60 s): advances the moving springs and drops those at rest.
        void Frame()
        {
            // Each frame is stepped as a fixed 1/60 s, however much time has passed; Rebound
            // instead advances springs by the real time elapsed between looper frames.
            foreach (var spring in active.ToArray())
                if (!spring.Advance(1.0 / 60) || frames > MaxFrames)
                    active.Remove(spring);
            frames++;
            scheduled = active.Count > 0;
            if (scheduled && loop != null)
                loop.Post(_ => Frame(), null);
        }
    }

    public class Spring : Java.Lang.Object
    {
        /// <summary>
        /// Speed and displacement both use this fixed rest threshold. Rebound uses 0.005 as the
        /// default for both, but lets each be changed per spring.
        /// </summary>
        const double Rest = 0.005;
        readonly SpringSystem system;
        readonly List<ISpringListener> listeners = new List<ISpringListener>();
        bool wasAtRest = true;

        internal Spring(SpringSystem system)
        {
            this.system = system;
        }

        public SpringConfig SpringConfig { get; private set; } = SpringConfig.FromOrigamiTensionAndFriction(40, 7);
        public double CurrentValue { get; private set; }
        public double EndValue { get; private set; }
        public double Velocity { get; private set; }
        public bool IsAtRest => Math.Abs(Velocity) <= Rest && (Math.Abs(EndValue - CurrentValue) <= Rest || SpringConfig.Tension == 0);

        public Spring AddListener(ISpringListener listener)
        {
            listeners.Add(listener);
            return this;
        }

        public Spring SetSpringConfig(SpringConfig config)
        {
            SpringConfig = config;
            return this;
        }

        // Puts the spring at rest at the value.
        public Spring SetCurrentValue(double value)
        {
            CurrentValue = EndValue = value;
            Velocity = 0;
            foreach (var l in listeners.ToArray())
                l.OnSpringUpdate(this);
            system.Activate(this);
            return this;
        }

        public Spring SetEndValue(double value)
        {
            if (EndValue == value && IsAtRest)
                return this;
            EndValue = value;
            foreach (var l in listeners.ToArray())
                l.OnSpringEndStateChange(this);
            system.Activate(this);
            return this;
        }

        // Steps the physics through the frame in 1 ms steps; false once it has rested and said so.
        internal bool Advance(double seconds)
        {
            if (IsAtRest && wasAtRest)
                return false;
            // Steps 1 ms at a time with plain Euler integration, whereas Rebound integrates with
            // Runge-Kutta, so the values can drift slightly from Rebound's.
            for (int i = 0; i < (int)Math.Round(seconds * 1000) && !IsAtRest; i++)
            {
                Velocity += (SpringConfig.Tension * (EndValue - CurrentValue) - SpringConfig.Friction * Velocity) * 0.001;
                CurrentValue += Velocity * 0.001;
            }
            bool activated = wasAtRest, rests = IsAtRest;
            if (rests)
            {
                if (SpringConfig.Tension > 0)
                    CurrentValue = EndValue;
                else
                    EndValue = CurrentValue;
                Velocity = 0;
            }
            wasAtRest = rests;
            foreach (var l in listeners.ToArray())
            {
                if (activated)
                    l.OnSpringActivate(this);
                l.OnSpringUpdate(this);
                if (rests)
                    l.OnSpringAtRest(this);
            }
            return true;
        }
    }
}
