/*
 * Animates a table lift up and down along local Y by playing a model's list of timed operations as
 * one DOTween sequence, and returns a task for that sequence's completion. Heights are relative to
 * the lift's Y recorded in Awake. Models are built with the static factories and chained with Then
 * into a full script of steps.
 */
using DG.Tweening;
using System;
using System.Linq;
using System.Threading.Tasks;
using UnityEngine;

namespace Components.Table.Scripts
{
    public class TableLifterView : ModelingView<TableLifterView.Model>
    {
        [SerializeField] private Transform tableLift;
        [SerializeField] private float liftLength;

        float liftRawHeight;

        void Awake()
        {
            // The starting Y is the raised position; Down goes liftLength below it, so a raw Y of
            // 0.5 and a liftLength of 0.3 lower the lift to 0.2.
            liftRawHeight = tableLift.localPosition.y;
        }

        public override Task UpdateView(Model model)
        {
            // Tweens tagged with this view are killed without completing, so a new model takes
            // over from wherever the lift currently is instead of jumping to the old end.
            DOTween.Kill(this, false);
            var sequence = DOTween.Sequence().SetId(this);
            foreach(var operation in model.operations)
            {
                AppendOperation(sequence, operation);
            }
            return sequence.AsyncWaitForCompletion();
        }

        Sequence AppendOperation(Sequence sequence, Model.Operation operation)
        {
            if (operation.op == Model.Op.Stay)
            {
                sequence.AppendInterval(operation.timeSec);
            }
            else if (operation.op == Model.Op.Up)
            {
                sequence.Append(tableLift.DOLocalMoveY(liftRawHeight, operation.timeSec));
            }
            else if (operation.op == Model.Op.Down)
            {
                sequence.Append(tableLift.DOLocalMoveY(liftRawHeight - liftLength, operation.timeSec));
            }
            return sequence;
        }

        [Serializable]
        public class Model
        {
            /// <summary>
            /// Only the factories and Then set this, so a Model made with new has a null array;
            /// each Then returns a new Model and leaves its source unchanged.
            /// </summary>
            public Operation[] operations { get; private set; }

            public static Model Up(float timeSec)
            {
                var operation = new Model();
                operation.operations = new Operation[] { new Operation() { op = Op.Up, timeSec = timeSec } };
                return operation;
            }

            public static Model Down(float timeSec)
            {
                var operation = new Model();
                operation.operations = new Operation[] { new Operation() { op = Op.Down, timeSec = timeSec } };
                return operation;
            }

            public static Model Stay(float timeSec)
            {
                var operation = new Model();
                operation.operations = new Operation[] { new Operation() { op = Op.Stay, timeSec = timeSec } };
                return operation;
            }

            public Model Then(Model model)
            {
                return new Model() { operations = operations.Concat(model.operations).ToArray() };
            }

            public Model Then(Op op, float timeSec)
            {
                // Example: Up(1).Then(Op.Stay, 2).Then(Down(1)) yields three steps that raise over
                // 1 s, wait 2 s, then lower over 1 s.
                return new Model() { operations = operations.Append(new Operation() { op = op, timeSec = timeSec }).ToArray() };
            }

            public Model Then(params Operation[] ops)
            {
                return new Model() { operations = operations.Concat(ops).ToArray() };
            }

            [Serializable]
            public class Operation
            {
                public Op op;
                public float timeSec;
            }

            public enum Op
            {
                Up, Down, Stay
            }
        }
    }
}
