using System;

namespace Bomber
{
    /// <summary>
    /// A delegate we can use with events, signals that the balls are disposed.
    /// </summary>
    /// <param name="sender">Object</param>
    /// <param name="e">EventArgs</param>
    public delegate void BallsDisposedHandler(object sender, EventArgs e);
}
