// Stand-in for the game's scripting API (not the real library): ped tasks. A task is recorded on
// the ped and carried out one step per frame; movement tasks walk, run or drive toward their goal
// a few metres a frame and finish there.
using System.Collections.Generic;
using System.Globalization;
using GTA.Math;
using GTA.StandIn;

namespace GTA
{
    /// <summary>
    /// Each task call is recorded here as a PedTask, and sequences copy their tasks into the ped's
    /// queue; Step then advances the current task one frame at a time in managed code. This differs
    /// from ScriptHookVDotNet, where each call hands the task to the game's own task system.
    /// </summary>
    internal enum TaskKind
    {
        GoTo,
        RunTo,
        DriveTo,
        Cruise,
        VehicleChase,
        EnterVehicle,
        LeaveVehicle,
        Fight,
        AimAt,
        ShootAt,
        Flee,
        StandStill,
        Wait,
        PlayAnimation,
        UseMobilePhone,
        WanderAround,
    }

    internal sealed class PedTask
    {
        public TaskKind Kind;
        public Vector3 Goal;
        public Entity Target;
        public Vehicle Vehicle;
        public VehicleSeat Seat;
        public float Radius;
        public int Duration = -1;
        public int EndTime = -1;
        public int NextAttack;
        public string Detail;
    }

    public sealed class Tasks
    {
        /// <summary>Metres a frame at time scale 1.</summary>
        const float WalkStep = 1.5f;
        const float RunStep = 3f;
        const float DriveStep = 8f;

        readonly Ped ped;
        readonly TaskSequence sequence;
        readonly Queue<PedTask> queue = new Queue<PedTask>();
        PedTask current;
        Vector3? lookAt;

        internal Tasks(Ped ped)
        {
            this.ped = ped;
        }

        internal Tasks(TaskSequence sequence)
        {
            this.sequence = sequence;
        }

        public void AimAt(Entity target, int duration)
        {
            Give(new PedTask { Kind = TaskKind.AimAt, Target = target, Duration = duration });
        }

        public void ClearAll()
        {
            queue.Clear();
            current = null;
        }

        /// <summary>Also stops the ped where it is.</summary>
        public void ClearAllImmediately()
        {
            ClearAll();
            lookAt = null;
            if (ped != null)
            {
                ped.Velocity = Vector3.Zero;
            }
        }

        public void CruiseWithVehicle(Vehicle vehicle, float speed, int drivingStyle)
        {
            // The speed and drivingStyle arguments are ignored in this stub: the vehicle always
            // advances DriveStep metres a frame straight ahead, whereas ScriptHookVDotNet passes
            // both values on to the game's cruise task.
            Give(new PedTask { Kind = TaskKind.Cruise, Vehicle = vehicle });
        }

        public void DriveTo(Vehicle vehicle, Vector3 position, float radius, float speed, int drivingStyle = 0)
        {
            // Speed and drivingStyle are ignored here too. The car moves straight toward the goal
            // at DriveStep and finishes within at least 2 m, even when radius is smaller;
            // ScriptHookVDotNet passes speed and style to the game's driving task.
            Give(new PedTask { Kind = TaskKind.DriveTo, Vehicle = vehicle, Goal = position, Radius = radius });
        }

        public void EnterVehicle(Vehicle vehicle, VehicleSeat seat)
        {
            Give(new PedTask { Kind = TaskKind.EnterVehicle, Vehicle = vehicle, Seat = seat });
        }

        public void FightAgainst(Ped target)
        {
            FightAgainst(target, -1);
        }

        public void FightAgainst(Ped target, int duration)
        {
            Give(new PedTask { Kind = TaskKind.Fight, Target = target, Duration = duration });
        }

        public void GoTo(Vector3 position)
        {
            Give(new PedTask { Kind = TaskKind.GoTo, Goal = position });
        }

        public void LeaveVehicle()
        {
            Give(new PedTask { Kind = TaskKind.LeaveVehicle });
        }

        /// <summary>Turns the head only; the current task goes on.</summary>
        public void LookAt(Vector3 position)
        {
            lookAt = position;
        }

        public void PerformSequence(TaskSequence sequence)
        {
            ClearAll();
            foreach (PedTask task in sequence.Items)
            {
                queue.Enqueue(Copy(task));
            }
            Next();
        }

        public void PlayAnimation(string animDict, string animName, float speed, int duration, bool loop, float playbackRate)
        {
            // No animation is loaded or played in this stub. The dictionary and name are only kept
            // as Detail for Describe, and speed, loop and playbackRate are ignored.
            // ScriptHookVDotNet plays the clip on the ped.
            Give(new PedTask { Kind = TaskKind.PlayAnimation, Duration = duration, Detail = animDict + "/" + animName });
        }

        public void ReactAndFlee(Ped ped)
        {
            Give(new PedTask { Kind = TaskKind.Flee, Target = ped });
        }

        public void RunTo(Vector3 position)
        {
            Give(new PedTask { Kind = TaskKind.RunTo, Goal = position });
        }

        /// <summary>Faces the point and fires one round at it.</summary>
        public void ShootAt(Vector3 position)
        {
            // Start fires exactly one round as the task begins. Step has no case for ShootAt, so
            // the task then stays current and does nothing more. ScriptHookVDotNet gives a
            // shooting task that can keep firing.
            Give(new PedTask { Kind = TaskKind.ShootAt, Goal = position });
        }

        public void StandStill(int duration)
        {
            Give(new PedTask { Kind = TaskKind.StandStill, Duration = duration });
        }

        public void UseMobilePhone()
        {
            UseMobilePhone(-1);
        }

        public void UseMobilePhone(int duration)
        {
            Give(new PedTask { Kind = TaskKind.UseMobilePhone, Duration = duration });
        }

        public void VehicleChase(Ped target)
        {
            Give(new PedTask { Kind = TaskKind.VehicleChase, Target = target });
        }

        public void WanderAround()
        {
            // Step has no case for WanderAround, so in this stub the ped never moves and the task
            // just stays current. ScriptHookVDotNet makes the ped wander.
            Give(new PedTask { Kind = TaskKind.WanderAround });
        }

        public void Wait(int duration)
        {
            Give(new PedTask { Kind = TaskKind.Wait, Duration = duration });
        }

        internal void FollowNavMeshTo(Vector3 position, float speed)
        {
            Give(new PedTask { Kind = speed > 1.5f ? TaskKind.RunTo : TaskKind.GoTo, Goal = position });
        }

        internal bool Is(TaskKind kind)
        {
            return current != null && current.Kind == kind;
        }

        internal string Describe()
        {
            string text = current == null ? "none" : current.Kind.ToString();
            if (current != null)
            {
                if (current.Target != null)
                {
                    text += " " + GameWorld.Name(current.Target);
                }
                else if (current.Vehicle != null)
                {
                    text += " " + GameWorld.Name(current.Vehicle);
                }
                if (current.Kind == TaskKind.GoTo || current.Kind == TaskKind.RunTo || current.Kind == TaskKind.DriveTo || current.Kind == TaskKind.ShootAt)
                {
                    text += " " + GameWorld.Format(current.Goal);
                }
                if (current.Detail != null)
                {
                    text += " " + current.Detail;
                }
            }
            if (queue.Count > 0)
            {
                text += " (+" + queue.Count.ToString(CultureInfo.InvariantCulture) + " queued)";
            }
            if (lookAt.HasValue)
            {
                text += " looking at " + GameWorld.Format(lookAt.Value);
            }
            return text;
        }

        void Give(PedTask task)
        {
            if (sequence != null)
            {
                sequence.Add(task);
                return;
            }
            if (ped.IsDead)
            {
                return;
            }
            queue.Clear();
            Start(task);
        }

        static PedTask Copy(PedTask task)
        {
            return new PedTask { Kind = task.Kind, Goal = task.Goal, Target = task.Target, Vehicle = task.Vehicle, Seat = task.Seat, Radius = task.Radius, Duration = task.Duration, Detail = task.Detail };
        }

        void Next()
        {
            current = null;
            if (queue.Count > 0)
            {
                Start(queue.Dequeue());
            }
        }

        void Start(PedTask task)
        {
            current = task;
            if (task.Duration >= 0)
            {
                task.EndTime = GameWorld.GameTime + task.Duration;
            }
            switch (task.Kind)
            {
                case TaskKind.ShootAt:
                    Face(task.Goal);
                    ped.Weapons.Fire(task.Goal);
                    break;
                case TaskKind.Fight:
                    task.NextAttack = GameWorld.GameTime;
                    break;
            }
        }

        /// <summary>One frame of the current task.</summary>
        internal void Step(float timeScale)
        {
            PedTask task = current;
            if (task == null)
            {
                return;
            }
            if (task.EndTime >= 0 && GameWorld.GameTime >= task.EndTime)
            {
                Next();
                return;
            }
            switch (task.Kind)
            {
                case TaskKind.GoTo:
                case TaskKind.RunTo:
                    ped.LeaveVehicleNow();
                    if (MoveToward(ped, task.Goal, task.Kind == TaskKind.RunTo ? RunStep : WalkStep, timeScale, 0.3f))
                    {
                        Next();
                    }
                    break;
                case TaskKind.EnterVehicle:
                    if (StepEnter(task.Vehicle, task.Seat, timeScale))
                    {
                        Next();
                    }
                    break;
                case TaskKind.LeaveVehicle:
                    ped.LeaveVehicleNow();
                    Next();
                    break;
                case TaskKind.DriveTo:
                    if (!ped.IsInVehicle(task.Vehicle))
                    {
                        if (StepEnter(task.Vehicle, VehicleSeat.Driver, timeScale) && !ped.IsInVehicle(task.Vehicle))
                        {
                            Next();
                        }
                    }
                    else if (MoveToward(task.Vehicle, task.Goal, DriveStep, timeScale, System.Math.Max(2f, task.Radius)))
                    {
                        Next();
                    }
                    break;
                case TaskKind.Cruise:
                    if (ped.IsInVehicle(task.Vehicle))
                    {
                        MoveToward(task.Vehicle, task.Vehicle.GetOffsetInWorldCoords(new Vector3(0f, 100f, 0f)), DriveStep, timeScale, 0f);
                    }
                    break;
                case TaskKind.VehicleChase:
                    if (ped.CurrentVehicle != null && task.Target.Exists())
                    {
                        MoveToward(ped.CurrentVehicle, task.Target.Position, DriveStep, timeScale, 10f);
                    }
                    break;
                case TaskKind.Fight:
                    StepFight(task, timeScale);
                    break;
                case TaskKind.AimAt:
                    if (task.Target.Exists())
                    {
                        Face(task.Target.Position);
                    }
                    break;
                case TaskKind.Flee:
                    StepFlee(task, timeScale);
                    break;
            }
        }

        /// <summary>Walks to the vehicle and takes the seat; true when done (seated or no seat).</summary>
        bool StepEnter(Vehicle vehicle, VehicleSeat seat, float timeScale)
        {
            if (vehicle == null || !vehicle.Exists() || vehicle.IsDead || ped.IsInVehicle(vehicle))
            {
                return true;
            }
            ped.LeaveVehicleNow();
            float reach = GameWorld.Dimensions(vehicle.Model.Hash).X / 2f + 1f;
            if (!MoveToward(ped, vehicle.Position, WalkStep, timeScale, reach))
            {
                return false;
            }
            int index = vehicle.FreeSeat(seat);
            if (index >= 0)
            {
                ped.Seat(vehicle, index);
            }
            return true;
        }

        void StepFight(PedTask task, float timeScale)
        {
            Ped target = task.Target as Ped;
            if (target == null || !target.Exists() || target.IsDead)
            {
                Next();
                return;
            }
            Weapon weapon = ped.Weapons.Current;
            bool armed = weapon.Hash != WeaponHash.Unarmed && weapon.Ammo > 0;
            float range = armed ? 15f : 1.5f;
            if (ped.CurrentVehicle == null)
            {
                MoveToward(ped, target.Position, RunStep, timeScale, range);
            }
            Face(target.Position);
            if (Geometry.Distance2D(ped.Position, target.Position) <= range + 0.5f && GameWorld.GameTime >= task.NextAttack)
            {
                task.NextAttack = GameWorld.GameTime + 1000;
                if (armed)
                {
                    ped.Weapons.Fire(target.GetBoneCoord(Bone.IK_Root));
                }
                else
                {
                    GameWorld.Record("hit " + GameWorld.Name(ped) + " -> " + GameWorld.Name(target) + " 10");
                    target.Damage(10);
                }
            }
        }

        void StepFlee(PedTask task, float timeScale)
        {
            if (task.Target == null || !task.Target.Exists())
            {
                Next();
                return;
            }
            Vector3 away = ped.Position - task.Target.Position;
            float distance = Geometry.Distance2D(ped.Position, task.Target.Position);
            if (distance >= 40f)
            {
                Next();
                return;
            }
            if (distance < 0.01f)
            {
                away = ped.ForwardVector;
                distance = 1f;
            }
            ped.LeaveVehicleNow();
            MoveToward(ped, ped.Position + away * (10f / distance), RunStep, timeScale, 0f);
        }

        void Face(Vector3 point)
        {
            Vector3 d = point - ped.Position;
            if (System.Math.Abs(d.X) > 1e-4f || System.Math.Abs(d.Y) > 1e-4f)
            {
                ped.Heading = Geometry.HeadingOf(d);
            }
        }

        /// <summary>
        /// Moves the mover along the ground toward the goal by one step and turns it that way.
        /// True once it is within the given distance.
        /// </summary>
        bool MoveToward(Entity mover, Vector3 goal, float step, float timeScale, float within)
        {
            float distance = Geometry.Distance2D(mover.Position, goal);
            if (distance <= within)
            {
                return true;
            }
            Vector3 d = goal - mover.Position;
            mover.Heading = Geometry.HeadingOf(d);
            float move = System.Math.Min(step * timeScale, distance - within);
            Vector3 position = mover.Position;
            position.X += d.X / distance * move;
            position.Y += d.Y / distance * move;
            mover.Position = position;
            if (mover == ped)
            {
                ped.moveMode = step > WalkStep ? "run" : "walk";
            }
            Vehicle vehicle = mover as Vehicle;
            if (vehicle != null)
            {
                vehicle.LastSpeed = move / (GameWorld.FrameTimeMs / 1000f * System.Math.Max(timeScale, 1e-3f));
            }
            return distance - move <= within + 1e-3f;
        }
    }

    public sealed class TaskSequence
    {
        internal readonly List<PedTask> Items = new List<PedTask>();
        bool closed;

        public TaskSequence()
        {
            AddTask = new Tasks(this);
        }

        /// <summary>Tasks given through this are queued in the sequence, in order.</summary>
        public Tasks AddTask { get; }

        public void Close()
        {
            closed = true;
        }

        /// <summary>Frees the sequence; a ped already performing it keeps its copy of the tasks.</summary>
        public void Dispose()
        {
            Items.Clear();
        }

        internal void Add(PedTask task)
        {
            if (!closed)
            {
                Items.Add(task);
            }
        }
    }
}
