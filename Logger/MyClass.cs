/*
 * Appends one line, the current long date then the text, to Log.txt in the working directory.
 */
using System;
using System.IO;
namespace Logger
{
    public class MyClass
    {
        public void Write(string Text)
        {
            using StreamWriter myfile = new StreamWriter("./Log.txt", true);
            myfile.WriteLine(DateTime.Now.ToLongDateString() + " " + Text);
            myfile.Close();
            myfile.Dispose();
        }

    }
}
