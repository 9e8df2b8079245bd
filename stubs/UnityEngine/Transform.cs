// Stand-in for the Unity engine: Transform hierarchy with real TRS math.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Transform : Component, IEnumerable
	{
		internal Vector3 lp, ls = Vector3.one;
		internal Quaternion lr = Quaternion.identity;
		internal Transform par;
		internal List<Transform> kids = new List<Transform>();

		public Transform parent => par;
		public void SetParent(Transform p)
		{
			Vector3 wp = position, s = WScale;
			Quaternion wr = rotation;
			par?.kids.Remove(this);
			par = p;
			p?.kids.Add(this);
			position = wp; rotation = wr; ls = p is null ? s : Div(s, p.WScale);
			Host.Sync(go);
		}

		public Vector3 localPosition { get => lp; set => lp = value; }
		public Vector3 localScale { get => ls; set => ls = value; }
		public Vector3 position { get => par is null ? lp : par.Point(lp); set => lp = par is null ? value : par.InvPoint(value); }
		public Quaternion rotation
		{
			get => par is null ? lr : par.rotation * lr;
			set => lr = par is null ? value : Quaternion.Inverse(par.rotation) * value;
		}
		public Vector3 eulerAngles => rotation.eulerAngles;
		public Vector3 forward => rotation * Vector3.forward;
		public Vector3 right => rotation * Vector3.right;

		Vector3 Point(Vector3 v)
		{
			v = lp + lr * Vector3.Scale(ls, v);
			return par is null ? v : par.Point(v);
		}
		Vector3 InvPoint(Vector3 w)
		{
			if (par is not null) w = par.InvPoint(w);
			return Div(Quaternion.Inverse(lr) * (w - lp), ls);
		}
		Vector3 WScale => par is null ? ls : Vector3.Scale(par.WScale, ls);
		static float D(float a, float b) => b == 0 ? 0 : a / b;
		static Vector3 Div(Vector3 a, Vector3 b) => new Vector3(D(a.x, b.x), D(a.y, b.y), D(a.z, b.z));

		public void Translate(Vector3 translation) => position += rotation * translation;
		public void Rotate(Vector3 eulers) => lr = lr * Quaternion.Euler(eulers);
		public void RotateAround(Vector3 point, Vector3 axis, float angle)
		{
			Quaternion q = Quaternion.AngleAxis(angle, axis);
			position = point + q * (position - point);
			rotation = q * rotation;
		}
		public void LookAt(Transform target)
		{
			Vector3 d = target.position - position;
			if (d.sqrMagnitude > 0) rotation = Quaternion.LookRotation(d, Vector3.up);
		}

		public int childCount => kids.Count;
		public Transform GetChild(int index) => kids[index];
		public Transform Find(string n)
		{
			Transform t = this;
			foreach (string part in n.Split('/')) if ((t = t.kids.Find(k => k.go.nm == part)) is null) return null;
			return t;
		}
		/// <summary>
		/// Walks a copy of the children, so ones added or removed inside a foreach don't change the
		/// loop; Unity walks the live list.
		/// </summary>
		public IEnumerator GetEnumerator() => kids.ToArray().GetEnumerator();

		// Replaces this transform by r (a RectTransform when a UI graphic is added).
		internal void Become(Transform r)
		{
			r.go = go; r.lp = lp; r.lr = lr; r.ls = ls; r.par = par; r.kids = kids;
			foreach (Transform k in kids) k.par = r;
			if (par is not null) par.kids[par.kids.IndexOf(this)] = r;
			go.comps[0] = r;
			go.tr = r;
		}
	}

	public sealed class RectTransform : Transform { }
}
