/*
 * Checks end to end that CalleVik.exe puts one root and four intermediate certificates into the
 * LocalMachine stores, comparing its console output and the log.txt beside it. Each test first
 * clears the certificates, then starts the program through Run, then inspects output, log and
 * stores. Run and StoreHolds do the process and store work, and RemoveCertificates gives both
 * tests the same starting state.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Security.Cryptography.X509Certificates;
using Xunit;

namespace CalleVik.Tests
{
    /// <summary>
    /// Runs the built CalleVik.exe under Mono as a user does, against the machine's own
    /// LocalMachine stores. Both tests change those stores, and xunit runs the tests of one class
    /// one after another, so they do not race.
    /// </summary>
    public class ProgramTests
    {
        private const string RootSubject = "CN=Government of Israel Root CA G2, O=Government of Israel, C=IL";

        private static readonly string[] IntermediateSubjects = new string[]
        {
            "CN=TAMUZ-Devices CA G2, O=Government of Israel, C=IL",
            "CN=TAMUZ-Employees CA G2, O=Government of Israel, C=IL",
            "CN=TAMUZ-Projects Devices CA G2, O=Government of Israel, C=IL",
            "CN=TAMUZ-Projects Users CA G2, O=Government of Israel, C=IL"
        };

        /// <summary>
        /// Root comes first, so index 0 is the root and indexes 1 to 4 are the intermediates, an
        /// order the second test relies on.
        /// </summary>
        private static readonly string[] AllSubjects = new string[] { RootSubject }.Concat(IntermediateSubjects).ToArray();

        [Fact]
        public void RunAsRootAddsEachCertificateToItsStoreAndLogsIt()
        {
            RemoveCertificates();
            string programFolder = AppDomain.CurrentDomain.BaseDirectory;
            string logPath = Path.Combine(programFolder, "log.txt");
            // LogWriter appends, so old entries are removed to make the asserts see only this run;
            // File.Delete does nothing when the file is absent.
            File.Delete(logPath);

            string output = Run("mono", "CalleVik.exe", programFolder);

            string log = File.ReadAllText(logPath);
            foreach (string subject in AllSubjects)
            {
                Assert.Contains("Successfully Added - [" + subject + "] .", output);
                Assert.Contains("[Info] Successfully Added - [" + subject + "] .", log);
            }
            Assert.True(StoreHolds(StoreName.Root, RootSubject));
            foreach (string subject in IntermediateSubjects)
            {
                Assert.True(StoreHolds(StoreName.CertificateAuthority, subject));
            }
            Assert.Contains("Done ! Lookes Good - Verify that the certificate are added successfully", output);
            Assert.Contains("[Info] Done ! Lookes Good", log);
            Assert.DoesNotContain("[Error]", log);
        }

        [Fact]
        public void RunAsUnprivilegedUserReportsEachFailureInTheSummaryAndOneErrorEntry()
        {
            RemoveCertificates();
            // The unprivileged user runs its own copy, so that its log lands in a folder it can write.
            string programFolder = Path.Combine(Path.GetTempPath(), "CalleVik-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(programFolder);
            File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "CalleVik.exe"), Path.Combine(programFolder, "CalleVik.exe"));
            // Lets the nobody account create log.txt in the copied folder.
            Run("chmod", "777 " + programFolder, programFolder);

            // setpriv drops to nobody and nogroup with no extra groups, so writing the machine
            // stores fails; Run still requires exit code 0, so each failure must be reported
            // rather than end the process.
            string output = Run("env", "HOME=" + programFolder + " setpriv --reuid=nobody --regid=nogroup --clear-groups mono CalleVik.exe", programFolder);

            string marker = "*************** Error's Occured *************** ";
            Assert.Contains(marker, output);
            // Everything after the marker is split on CR and LF with empty pieces dropped, so each
            // remaining element is one summary line.
            string[] summaryLines = output.Substring(output.IndexOf(marker) + marker.Length)
                .Split(new char[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries);
            // Exactly one summary line per certificate, five in all.
            Assert.Equal(AllSubjects.Length, summaryLines.Length);
            string log = File.ReadAllText(Path.Combine(programFolder, "log.txt"));
            for (int index = 0; index < AllSubjects.Length; index++)
            {
                Assert.Contains("Failed to Add - [" + AllSubjects[index] + "] .", output);
                // Summary lines follow the order of AllSubjects, and each begins with the subject
                // then a space and a bracket.
                Assert.StartsWith(AllSubjects[index] + " [", summaryLines[index]);
                Assert.Contains(summaryLines[index], log);
                // Index 0 is the root subject, checked in Root; the others are checked in
                // CertificateAuthority.
                Assert.False(StoreHolds(index == 0 ? StoreName.Root : StoreName.CertificateAuthority, AllSubjects[index]));
            }
            // Splitting on the tag gives one more piece than it has occurrences; Skip(1) leaves
            // that count, which must be one, so all failures share a single Error entry.
            Assert.Single(log.Split(new string[] { "[Error]" }, StringSplitOptions.None).Skip(1));
            Assert.DoesNotContain("Done ! Lookes Good", output);
            Directory.Delete(programFolder, true);
        }

        private static string Run(string fileName, string arguments, string workingFolder)
        {
            ProcessStartInfo startInfo = new ProcessStartInfo(fileName, arguments);
            startInfo.WorkingDirectory = workingFolder;
            startInfo.UseShellExecute = false;
            startInfo.RedirectStandardOutput = true;
            using (Process process = Process.Start(startInfo))
            {
                // Output is read to its end before waiting, so a full output pipe cannot stall the
                // child while the parent waits.
                string output = process.StandardOutput.ReadToEnd();
                process.WaitForExit();
                Assert.Equal(0, process.ExitCode);
                return output;
            }
        }

        private static bool StoreHolds(StoreName storeName, string subject)
        {
            X509Store store = new X509Store(storeName, StoreLocation.LocalMachine);
            store.Open(OpenFlags.ReadOnly);
            // Compares the whole subject string exactly, so a differently formatted name would not
            // count as present.
            bool found = store.Certificates.Cast<X509Certificate2>().Any(certificate => certificate.Subject == subject);
            store.Close();
            return found;
        }

        /// <summary>
        /// Takes the five certificates out of both stores as root, so each test starts from a
        /// machine that does not hold them yet.
        /// </summary>
        private static void RemoveCertificates()
        {
            foreach (StoreName storeName in new StoreName[] { StoreName.Root, StoreName.CertificateAuthority })
            {
                X509Store store = new X509Store(storeName, StoreLocation.LocalMachine);
                store.Open(OpenFlags.ReadWrite);
                // ToList collects the matches before any Remove call changes the store.
                foreach (X509Certificate2 certificate in store.Certificates.Cast<X509Certificate2>().Where(certificate => AllSubjects.Contains(certificate.Subject)).ToList())
                {
                    store.Remove(certificate);
                }
                store.Close();
            }
        }
    }
}
