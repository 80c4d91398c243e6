using System;

// es wird keine Fehler-Klasse im Code-Namespace definiert, um eine
// Überladung der Klasse Core im Namespace Core zu vermeiden.

namespace Core
{
   public class TargetFileNotEmptyEx : Exception
   {
      /// <summary>
      /// Assigned only in the constructors, so it never changes afterwards.
      /// </summary>
      private string _targetFile;

      /// <summary>Fügt die Meldung'Target File [X] isn't empty' ein.</summary>
      public TargetFileNotEmptyEx(string targetFile)
         : base("Target file [" + targetFile + "] isn't empty")
      {
         _targetFile = targetFile;
      }

      /// <summary>
      /// Uses the caller's message as given, without inserting the file name; TargetFile still
      /// returns it.
      /// </summary>
      public TargetFileNotEmptyEx(string targetFile, string message)
         : base(message)
      {
         _targetFile = targetFile;
      }

      public string TargetFile
      {
         get
         {
            return _targetFile;
         }
      }
   }
}
