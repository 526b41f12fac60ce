/*
 * Installs a fixed set of certificates, held as base64 strings, into the local machine certificate
 * stores: one into the trusted Root store and four into the CertificateAuthority (intermediate)
 * store. Main opens both stores read-write before anything is added and stops with a permission
 * message if opening fails. Each string is then decoded, turned into a certificate and added to
 * its store, with every outcome echoed to the console and to logWriter. A failed add does not stop
 * the run: it is counted and collected, and after both stores are closed the collected failures
 * are reported together, or a success message is shown if there were none.
 */
using System;
using System.Security.Cryptography.X509Certificates;
using Logger;

namespace CalleVik
{
    /// <summary>
    /// Holds only the entry point; all state lives in local variables of Main, so each run starts
    /// with fresh counters and fresh store handles.
    /// </summary>
    internal class Program
    {
        /// <summary>
        /// Runs in a fixed order: open both stores, add root certificates, close the root store,
        /// add intermediate certificates, close the intermediate store, then report. Command-line
        /// arguments are not read.
        /// </summary>
        private static void Main(string[] args)
        {
            // One logger instance is shared by every step below, so the log receives the same
            // sequence of messages as the console.
            LogWriter logWriter = new LogWriter();
            // LocalMachine stores are machine-wide, so opening them for writing normally needs an
            // elevated process; that is why a failed Open is reported as a permission problem.
            X509Store rootStore = new X509Store(StoreName.Root, StoreLocation.LocalMachine);
            // StoreName.CertificateAuthority is the store for intermediate CAs, kept separate from
            // the Root store so that only the root entry becomes a trust anchor.
            X509Store intermediateStore = new X509Store(StoreName.CertificateAuthority, StoreLocation.LocalMachine);
            try
            {
                // ReadWrite is required because Add is called later; opening read-only would make
                // every Add fail inside the loops.
                rootStore.Open(OpenFlags.ReadWrite);
                Console.WriteLine("1. opened Local Machine [Root] Store");
                logWriter.Info("opened Local Machine [Root] Store");
                // Opened inside the same try as the root store, so a failure here also takes the
                // catch path and ends Main before any certificate is added.
                intermediateStore.Open(OpenFlags.ReadWrite);
                Console.WriteLine("2. opened Local Machine [Intemidiate] Store\n\n");
                logWriter.Info("opened Local Machine [Intemidiate] Store");
            }
            catch (Exception exception)
            {
                // A failed Open, whose exception carries a message, is reported as a missing-permission
                // failure and ends the run, so no add is tried against a store that was not opened.
                if (exception.Message != "")
                {
                    logWriter.Info("Error : No Permission - Must run as administrator or use \"Run As Administrator\"");
                    Console.WriteLine("Error : No Permission - Must run as administrator or use \"Run As Administrator\"");
                    return;
                }
            }
            // Counts failed adds across both loops; only zero versus non-zero matters for the
            // final branch.
            int errorCount = 0;
            // Accumulates one entry per failed add in the form line break, subject, space, then
            // the exception message in brackets. For example, two failures give a string that
            // starts with a line break and then holds two lines, one per failed certificate.
            string errors = "";
            // Holds one entry, so the root loop below runs once.
            string[] rootCertificates = new string[] { "MIIFhzCCA2+gAwIBAgIQQqOlJk9m2Y9Iy9bW7b32pDANBgkqhkiG9w0BAQsFADBWMQswCQYDVQQGEwJJTDEdMBsGA1UEChMUR292ZXJubWVudCBvZiBJc3JhZWwxKDAmBgNVBAMTH0dvdmVybm1lbnQgb2YgSXNyYWVsIFJvb3QgQ0EgRzIwHhcNMTMwMjE4MTU0NzU4WhcNMzgwMjE4MTU1MjE4WjBWMQswCQYDVQQGEwJJTDEdMBsGA1UEChMUR292ZXJubWVudCBvZiBJc3JhZWwxKDAmBgNVBAMTH0dvdmVybm1lbnQgb2YgSXNyYWVsIFJvb3QgQ0EgRzIwggIiMA0GCSqGSIb3DQEBAQUAA4ICDwAwggIKAoICAQDXAvQJI6gba8lnuIaxIEMs43MusL6eLbGmpWK9y0o52IdV87LqmY28EXEw/x7xBGjLW6/0lTYpED9C4Y1oXgHZ15P4qaGuIhL4jQ2K0j18PxsXIcy9gUKPdkDV9fFO3KH5/xthBlpeRuApG3ht3zaG3a1fr/JbI9UmqnDNSQ5DaM8zWiiUiTzC4ZQ0txuHGxZEO1sOUn3um96q2S6Re2d4jVK4bkxNklX5OZUqWDQ6b+RgkMIDt1x5hRcATFjssxZpnumq9iZVanefKi5Nhvc4IkxK7KesydZKCyPJA8I5V2k8S0s5NYOpcuvlMY9Z83KnOGhzBI/9F49EOCSWppCLZeM9Yr+zjBwzDsypp3wQduQ2MkdVnf1WJZ3ckZ32HwShZmttfNUv+nnSPSrT7yGGm6MVoDhmCSMTy45FlY+EngFvvuFJ8E58+12Fl9gI+DqhYV1qWsGWTJ9iA7L+10GtwUWB+VdWuwCkfTYoWXf5VkvjzAfdC8ueCxTa7wxLnvmnTM3H6Obp8q4+0YNjM+NzaBFZbfKLfTjShwgwOW+XBRxXxetkyoqRHwgz91r9N/6IVYp7Ncmu+Rr7MGrcHrpEfFY7/1foxfq6asyoBtvepMMvCkJzs2PDnBVkzWESMExocK3bxqboUX9xp095XuHj2R5n7lVWjY8aCfH6w2kKeQIDAQABo1EwTzALBgNVHQ8EBAMCAYYwDwYDVR0TAQH/BAUwAwEB/zAdBgNVHQ4EFgQUvlQHwmucfdn4OUO4oPaXTUSZoDowEAYJKwYBBAGCNxUBBAMCAQAwDQYJKoZIhvcNAQELBQADggIBAA10RJuwcrtFvmAo4+EPDV5sn90C89iItZu7PP4FvW3RgEERcmTcnqb0NF2OwOzdagYk5ebV2mGKmQMjaZhvPUcRy0RuAgOEbSESDvaEoDNWV2H3uNHPkRuqXVTXDmmhEMYerJJYJ3RUqGZTpcv/mUHxW7FfSm0jjCVNgeS1lT3OXN8kISIIWrzpmPPjrLTRW4K+NP2cOGPwgh2Dky+/zscDY8KVlu1sOyjQxX678rhtVjjL12C+HKQFRJs74S5wDbqbZ+uqHsaO94hk1FNPGLDNx4dmmih4e28CjfZRDVc8cuq5qUuUWysVTKO9PeF1GUsg0imTrjL2v2i8nNfoIZnK2Ej6N+ivA0MF/GGTmPUFMjgRYWY/BCnJtYSHAo0MH5NGJD89CKNW3d48JtRU+3GcH6eoD0Mq3vMpMItwSxTxY7pksthd4ERql2ofxYliL1FKm/6W3z9ko8HD9LiHp628UBKWF6EzZRCg8tByz+gzqPhOCaXeBHFTZ61zXED0rbjcyQtlKdqHI9y/7q0YbQGmGhGHri5S1WjckZXO2dhXmKu3NpCugPv00wIWDwIqd/e0ZehIwujNSs+firiQMcWnDfJ5Rz1hQhLF03PeWW6rovyPhG902c/p61Sz4hy+BJQy0pFNMQ2DKmm69ZQDeIcQdBQLnedYlC4s8p2RcD9x" };
            // Holds four entries, each added to the intermediate store independently of the
            // others.
            string[] intermediateCertificates = new string[] { "MIIGsDCCBJigAwIBAgIKGQ8x6AAAAAAAAzANBgkqhkiG9w0BAQsFADBWMQswCQYDVQQGEwJJTDEdMBsGA1UEChMUR292ZXJubWVudCBvZiBJc3JhZWwxKDAmBgNVBAMTH0dvdmVybm1lbnQgb2YgSXNyYWVsIFJvb3QgQ0EgRzIwHhcNMTMwMjIwMDkyODM3WhcNMjgwMjIwMDkzODM3WjBKMQswCQYDVQQGEwJJTDEdMBsGA1UEChMUR292ZXJubWVudCBvZiBJc3JhZWwxHDAaBgNVBAMTE1RBTVVaLURldmljZXMgQ0EgRzIwggIiMA0GCSqGSIb3DQEBAQUAA4ICDwAwggIKAoICAQDI6EiouoB8f9qb21kZgrVZfb102xHn4+HrchspcSjxn36FXBSyjpQ3otHhClXUQgDqPfAD8bjoQkLaFm1gdv8YJnJOr0bpQR9JSCsZ/5+jf72klMyuzrtWER2KayPQQqmbd2xIfRmwwUGiU7J5XQ8NOJhFRT6DUpO3zrl41amJxuJdE7BllvoHRZr7HK68YfR4sJjzVAVC+NgZrUBmJS0koYWALiW1xvut5qmIX7EDK31bE8TTdmwHnEzje0eogFVl/H71YrknipCJ3RJOzP8FoN31TEoGhaBAzKVQVVmK6IAXeWQJax4XweJi5Tzl5ZQgsCmsUfQrHP1b9Z7k2PMvBl/HTtRiIAp5/1aypxlPXK3yruSl5FxDHVjwRppaO6j4X5Xm3k24WFlMNKLoYOuAEGAfCDZMevizfFmb0xB2QIuWUxZaHjXrAkVUZbKX0Q0WkY3+Djq6Mrc4AUf5A/nBRXzM3nVtdDkHWGxB3/yD3ft7wWrYO/KGmnr4KDNjwSdZ4WnjNv2Jma09bFVBwzGBF7lO64p8avQBuF8YWECEg324kkg3inJv+S4WyHzEF5rP8+VQsZZmcpV4r+6XEeg9reskamzCQKDlNSoYBxu48IRyn+adyFOR1EzOj5Y5qbPa0SLM9TDm5LihD0skSzmhruiH5cJ0GL3Jiy5NYzBrlwIDAQABo4IBijCCAYYwEgYDVR0TAQH/BAgwBgEB/wIBATAdBgNVHQ4EFgQUtUPQDsRg+WjzgD7Y9FCWfWyZ2WkwCwYDVR0PBAQDAgGGMBAGCSsGAQQBgjcVAQQDAgEAMBkGCSsGAQQBgjcUAgQMHgoAUwB1AGIAQwBBMB8GA1UdIwQYMBaAFL5UB8JrnH3Z+DlDuKD2l01EmaA6MG4GA1UdHwRnMGUwY6BhoF+GLWh0dHA6Ly9jcmwudGFtdXouZ292LmlsL3B1YmxpYy9UYW11elJjYUcyLmNybIYuaHR0cDovL2NybDIudGFtdXouZ292LmlsL3B1YmxpYy9UYW11elJjYUcyLmNybDCBhQYIKwYBBQUHAQEEeTB3MDkGCCsGAQUFBzABhi1odHRwOi8vY3JsLnRhbXV6Lmdvdi5pbC9wdWJsaWMvVGFtdXpSY2FHMi5jZXIwOgYIKwYBBQUHMAGGLmh0dHA6Ly9jcmwyLnRhbXV6Lmdvdi5pbC9wdWJsaWMvVGFtdXpSY2FHMi5jZXIwDQYJKoZIhvcNAQELBQADggIBAFimkNHUq9Fk7JF+MAaz7I/tOgS5tOzhFj1/FOEMlEKdn41PmEqJcri4ifhrJcuWCG7mXqO1nF0TGohpfY1imj3DRwujaCdyuFoGuJ1cs+UOVeQd0pPgOqPdPvFwRz09ak78i6uPeWt+qZetRDjUDFLLCtCe7TYhFWVCtCLPXiByJzNf9rt2QWfoPHt99Xs06hErNCL91wmEyl5sBMqeGGJ06H8Pc/Wls7kmb1m1C6okGhN76msEHStNZoGaNZEpf09SK6oo10mUSE3FldP4yom8DOItNLK9oQBWw2i06e9boH3uVwpmGpGfLIEIZmTRWgwzLq3w42o22X5gwRySukEA8S/XhScJ8hPiGQLbRNg3taeEqW2SnK/obSkd1g/85MV9mFZa4Rh/FhyeIGxGkpbQD4M/LQmTY4MNqB5eQG05ahAUxaw7ZkzWfDHnnK+wrPbEuf3Aik9k5bBgzcTdSa64rXVZxjqS3I01ZFWNlMzh1tIzAa5CjKitWy3DVg2t9E4u84hrQ5NXfqYm+qFf5CpPitEHpjEnzUYkX5kkXhEgZCQTw7TjIh0ACBTSQGdpgG6eSAaBICflZdO+6eZHCi8TAnfljac+z256YwSq8n9QvYNlkp7G8RZBiM9ml9HITPyyYkI8DOV49jDlE1gWBweQl32d2s/348oYbjxN5lJW", "MIIGsjCCBJqgAwIBAgIKGQ5AtgAAAAAAAjANBgkqhkiG9w0BAQsFADBWMQswCQYDVQQGEwJJTDEdMBsGA1UEChMUR292ZXJubWVudCBvZiBJc3JhZWwxKDAmBgNVBAMTH0dvdmVybm1lbnQgb2YgSXNyYWVsIFJvb3QgQ0EgRzIwHhcNMTMwMjIwMDkyNzM1WhcNMjgwMjIwMDkzNzM1WjBMMQswCQYDVQQGEwJJTDEdMBsGA1UEChMUR292ZXJubWVudCBvZiBJc3JhZWwxHjAcBgNVBAMTFVRBTVVaLUVtcGxveWVlcyBDQSBHMjCCAiIwDQYJKoZIhvcNAQEBBQADggIPADCCAgoCggIBAKLHxenVCLsa+1LPTLGSc0ToPaWuIH3GbEOHGSaqpBeqUASObL7nFUoBzbeRiksxp6KLW17HVS89YxYeduS0eHdIJdTZ7cYWOYIoJcZBpq4aZ4i7UDj4fmilKZQ9KmrsPcgGZOLsu15SfSk355Xpw+HrdtvwcJ2SS859Jvt8C18/HdT2/xjIvkIH9CITcxef+3ZhwtViUdRNBo/jmuxMoqmRYXvM3LLpxwrLZstDQWM1cqs57mUSmqmRzTZIve1OI9tb4rAO9ygmLAd4aBiTovVuBVM94jMUf/fRiaYkm+z6cUd5PkupO4ERwUTgynYDvS2vx7BX72V9nZPzvyJhGNx8Oi0/L5yGhPlEVylu/rpnxCR6wd1sYKfztFKfhHtINZL4k8XCCvKOZ2bHOzI9STUp5D7VHG23UUGZoksDQXw1SRNqh1JGOBS0Sje4oRGNEtmJNDQDsmyOze9XX6YYXySS8R0Gaczvvn3z1DLAJc+jgIYBQbajVpokKkbh5KEnKCulN2yfj2/WAxuki+jyeDjokGjT2JX/kvGCe8Cbg/cDZVa7QCG/xMzuC5fLTaylfYSfWxzU2+p5veNH0zbUOVzbKMNFGYkgCezAXw79mY3E5LTMTyEPwdHowW6fdRyeKpWjW6ZH7vTV7+jIkq4/ypztQP+nr3pv7U/O5I14ArrjAgMBAAGjggGKMIIBhjASBgNVHRMBAf8ECDAGAQH/AgEBMB0GA1UdDgQWBBRqEJ/A6pwo1037vIBNBKq8KJ4V5zALBgNVHQ8EBAMCAYYwEAYJKwYBBAGCNxUBBAMCAQAwGQYJKwYBBAGCNxQCBAweCgBTAHUAYgBDAEEwHwYDVR0jBBgwFoAUvlQHwmucfdn4OUO4oPaXTUSZoDowbgYDVR0fBGcwZTBjoGGgX4YtaHR0cDovL2NybC50YW11ei5nb3YuaWwvcHVibGljL1RhbXV6UmNhRzIuY3Jshi5odHRwOi8vY3JsMi50YW11ei5nb3YuaWwvcHVibGljL1RhbXV6UmNhRzIuY3JsMIGFBggrBgEFBQcBAQR5MHcwOQYIKwYBBQUHMAGGLWh0dHA6Ly9jcmwudGFtdXouZ292LmlsL3B1YmxpYy9UYW11elJjYUcyLmNlcjA6BggrBgEFBQcwAYYuaHR0cDovL2NybDIudGFtdXouZ292LmlsL3B1YmxpYy9UYW11elJjYUcyLmNlcjANBgkqhkiG9w0BAQsFAAOCAgEAABEyEB8Pay2cw+aPuapVA7SmMwpgEOWqSVuOeMgUvl4SClRf4PPB+KsXnPSrobRk+ANECxWsJMFMPQKPw5HykPZnW2xVdDVGq7Bq4DtlzD5Nz27PfIQrV1QaW8BmCPjBvUm26to/38z3IqU/37d4owdZ1cOVwTrmB9/FXRM8xPl4BEqBjRL97ZLcsfJJOpMtN4rHo/5fl4o9ZJ6FiApJPmUgUryCL1JDgtg/izwrrdbnylvPjsdQjFVu7u6DgB+PnDkv5+I3fBvBEDC3GReIomQJCwvuUecvggV/gJHyk3CB5DOLmMtJJkum1QLoYKrWX3Q9mT/58eKtVaZqGPaR6VoDc2vE5T3+XOomKixnoONtZbsthsyi2fHPNhH1yEG3wHPBSNnCiPRR3wyAto9VNajKUHyXAgJONyfU9AT47oMABqZvxYkhsfde7zZZYIWlkqWLMkwejqD+Z66bUegjE+WD7MwXV3JOHH7ex9cAqQwYXnODbh1+BvGM3FO8nB5QByRsEUd6+4dppQ0r27LqPIPndR/mZ86e7iUbUAP6kXopypKXXdFg7TqWZ0fuFhNIUTPD2nbrYPUkAKlzn+EPYeauDz72zzoIqwXuUl17yMVSWTLz2EvHieNOayIDmD3aczJYnZ/vB7+yK2F9IMfNjoAV1bwNKPxas4EH7TfrT90=", "MIIGuTCCBKGgAwIBAgIKGREP9gAAAAAABTANBgkqhkiG9w0BAQsFADBWMQswCQYDVQQGEwJJTDEdMBsGA1UEChMUR292ZXJubWVudCBvZiBJc3JhZWwxKDAmBgNVBAMTH0dvdmVybm1lbnQgb2YgSXNyYWVsIFJvb3QgQ0EgRzIwHhcNMTMwMjIwMDkzMDM5WhcNMjgwMjIwMDk0MDM5WjBTMQswCQYDVQQGEwJJTDEdMBsGA1UEChMUR292ZXJubWVudCBvZiBJc3JhZWwxJTAjBgNVBAMTHFRBTVVaLVByb2plY3RzIERldmljZXMgQ0EgRzIwggIiMA0GCSqGSIb3DQEBAQUAA4ICDwAwggIKAoICAQCw74HnHOev4jMAnfQA3x61vF7mtfsHs0HPW3GhyIXfmjET1KK4KklKMVOlMEex4JRW4AU12OAuoLrrXeHq/ZR5+i7fatol4Yt/9IAGUrTh4v3MhCOkyR+UsMoKSK+S0ELQ1ydexsSCG/cWMWoveH95HjipbO2L2UZ+B6Cq7jzpVMdmep06TRBzqWA0TDPBzW+j25vBGJDwhUkylK9AQmrAuvo4ZMpyb2N208ggzt2HoDTPCmcWHRXwKa5H6dyODGddhBwDo5FM1pIYzLHlrz/AbwyIterFBSg2+wXBpm6p92hHgJJXOXnx1ZgYGjuo1k52LVfydCySeCbpVOhh78r0XOByi/5ezjEejFCLAppa+neezzp/isTjcGMQo8e3muIZIejVh4mtTpVcTOrAeb0lKWm5hI4nZEdd58bqu/98mH8RvyaZGtUHN92JTz2R8ELLw23KghitBOXggeJFKBnQNvurVggvhQdSaPvN7Csw9lHcqiP/UBztA2nPdzSrNRNqBGFPoPLS/GAoQZAPy9/Gx9b1LUP+XTGv3qCPNDXBt+IbNPk8+4r+x2TZs0lsapg52dOLQK1ClSIqoBG2Y6eAoAAc16Pitg9pNKGXwGrSPw0GtQPGwv+Sdsvd7vSK+F9PNbM3nU3uWxU42L6vHnQUkNCWEci3/g6RUNZiwge+BQIDAQABo4IBijCCAYYwEgYDVR0TAQH/BAgwBgEB/wIBATAdBgNVHQ4EFgQUe2o0WmhuJkTyMzlhw+UrWx5OjtswCwYDVR0PBAQDAgGGMBAGCSsGAQQBgjcVAQQDAgEAMBkGCSsGAQQBgjcUAgQMHgoAUwB1AGIAQwBBMB8GA1UdIwQYMBaAFL5UB8JrnH3Z+DlDuKD2l01EmaA6MG4GA1UdHwRnMGUwY6BhoF+GLWh0dHA6Ly9jcmwudGFtdXouZ292LmlsL3B1YmxpYy9UYW11elJjYUcyLmNybIYuaHR0cDovL2NybDIudGFtdXouZ292LmlsL3B1YmxpYy9UYW11elJjYUcyLmNybDCBhQYIKwYBBQUHAQEEeTB3MDkGCCsGAQUFBzABhi1odHRwOi8vY3JsLnRhbXV6Lmdvdi5pbC9wdWJsaWMvVGFtdXpSY2FHMi5jZXIwOgYIKwYBBQUHMAGGLmh0dHA6Ly9jcmwyLnRhbXV6Lmdvdi5pbC9wdWJsaWMvVGFtdXpSY2FHMi5jZXIwDQYJKoZIhvcNAQELBQADggIBAKeYZEhtLXB01k/4haqaIEuUyO1JNuHvORNgXWgbqmGHoOkxZm4u9B8Z/UV47jk4SHRvVpxDksOnP4tLQrHcDBqzjBRThBvGRoI1UZUlcdmkVjZsaWaxBIyJqyzfONqqquMemog69X64u9MJD0GIYAlaYswUiirN8W5F5XJ3DTH3SVaTqRQbf6wmd+lDH7NC42d09kJCY0U1C25+EdYWXWmWcOrkFkgfKERFNyKe6oChz3wG1mncxarj+MnYYeQUtMnKEJF37jUHfecd2WGYxOqdzyCu034jvQPdQky61654fu5xX9duTyDq7WhTxL2/swSat0XDjN3ApVon+o2NbmsxBwvclvRgZlPfQ3XN2xvPvepY5QHN2adnwfllMZM23YcjUymMjQ8upfAKhJx8ujd0MxBpM85SWd4BJkI47c/WCAa8bWTnNniovNzRJ0F08a9RUL+2nBdkGAKCK3LLqZZGxo34pBPa9YEIhD95AQpXxpZ3YjppzeU4COsk0WzDgHpzYr+Xe2DkHkYoe84z7/aRZqWPDtvgQUnPL7BaxUKx6uZXhp8eOOtS1T+QMyq6Wk2Xg/V/qNPCUo/0cWvrri+1Tc6wXXBH8r+7/adOG98OA1Llgcrs7eeyg96ZAcoTsYDTMXHkgN35EpCTyArrR7uxPju/FPzTcIxUg5FqrFbi", "MIIGtzCCBJ+gAwIBAgIKGRAoxAAAAAAABDANBgkqhkiG9w0BAQsFADBWMQswCQYDVQQGEwJJTDEdMBsGA1UEChMUR292ZXJubWVudCBvZiBJc3JhZWwxKDAmBgNVBAMTH0dvdmVybm1lbnQgb2YgSXNyYWVsIFJvb3QgQ0EgRzIwHhcNMTMwMjIwMDkyOTQwWhcNMjgwMjIwMDkzOTQwWjBRMQswCQYDVQQGEwJJTDEdMBsGA1UEChMUR292ZXJubWVudCBvZiBJc3JhZWwxIzAhBgNVBAMTGlRBTVVaLVByb2plY3RzIFVzZXJzIENBIEcyMIICIjANBgkqhkiG9w0BAQEFAAOCAg8AMIICCgKCAgEAyykIED5vaQU1c7wRswe1Eql2cKj1Jr6nk8F+pkiPYus3MW0T/9TjiBXv78vAL/Q8v7RgiDl+CexE1ukvJw9q+onXqxoGQ8cDrLluZA3jQy9xfLajvA3kJlNKajv7xxjsyWz3crwx7frH+NV6oLmVuRcXA/cQCJTE0itNyAZe8N6KMZ0xndkfH7w8Zzmkd9MldiTwzA1B49/2gHZrjrmKjKLHB2L7fuKVZkBPdZM4UlDldBub9G0EBH8xHZ8m96AuZE9fjdIFLl2GrCfO5T6tXGMrdk9f5keA73o7exY/IP+HNokx9oCkc+pP642hF5OqRiOQPBeAGL/qYlKN1yjLVILihnYMTG9P9VrD1+3Q5sO8brECb9rKkswIebQUqBYKIVrb9iUbUOXLCMObwJfvC6PZ/Rs0aONsRkkPrq3hI43FLR0Le5kpifaw4ePJKSLM5UM1oSfm1qkmlztvR3LG/wvUAXPpOo3kZLFuFqBL3w4K6Ue6nXtGolITdiM5jVhsa7saGwKfj5yIv04JEMuBqyYuWsTM1rjuIWcGpQvjLyDSFP2mKGN2Y04QP+MYcWytgmXu3pC0wxDcP/9CrxTtqyvKQ7VO/Ue1s3V8wcW7P9BqSXZaQtD5U4RTDcolVC0hmwzXd3PRfFhLCHbWcXK7ahtjQvXjdMvTPa2gQ/E22KcCAwEAAaOCAYowggGGMBIGA1UdEwEB/wQIMAYBAf8CAQEwHQYDVR0OBBYEFMPsC5G/KUbECEfnZXxGwFqtOxMhMAsGA1UdDwQEAwIBhjAQBgkrBgEEAYI3FQEEAwIBADAZBgkrBgEEAYI3FAIEDB4KAFMAdQBiAEMAQTAfBgNVHSMEGDAWgBS+VAfCa5x92fg5Q7ig9pdNRJmgOjBuBgNVHR8EZzBlMGOgYaBfhi1odHRwOi8vY3JsLnRhbXV6Lmdvdi5pbC9wdWJsaWMvVGFtdXpSY2FHMi5jcmyGLmh0dHA6Ly9jcmwyLnRhbXV6Lmdvdi5pbC9wdWJsaWMvVGFtdXpSY2FHMi5jcmwwgYUGCCsGAQUFBwEBBHkwdzA5BggrBgEFBQcwAYYtaHR0cDovL2NybC50YW11ei5nb3YuaWwvcHVibGljL1RhbXV6UmNhRzIuY2VyMDoGCCsGAQUFBzABhi5odHRwOi8vY3JsMi50YW11ei5nb3YuaWwvcHVibGljL1RhbXV6UmNhRzIuY2VyMA0GCSqGSIb3DQEBCwUAA4ICAQCisrl8qofWxDTZNZTdKjIqKynsAs6HS++l2mVBMu8nk4nEqSh0FtpMl6la5/G3sxQXvQJVVdSdScPyrNbXCywlSf6EcuMmrglybrXg5Phy8VFx/CxT9dtWFEJ7TGjf1Rc9/6x9y6H1WoRhWfYnzRI4+A1868Jph9qEL89Nlmjn0OHuG5qnZDjchvMQa/r0cI9vUucXygqcbgmkcaaeCEDcAf9QMdfKI9duDUn7FAk6/wuaasnNQQ9DF+JL/8KlB1TbL9uPKCDcsrxBK8yM4D72st2fk2VQgnIixiSqcQI0gpSoCGT+oC7rW6OkmRfslc3fn8zW8x50QlarfCkxH+UKzcuSBmZKBLnx6p97ToI813EkrRUFUi9VAuC0EQB6aBvampYNBVCC4C1Vc+7McySivTXJ8IABbfB+Y5Vtri9ik2499+Rkaf64JOJPt1+UpXaVvDscpeaxRrg9kmsixI2lB81GBC1tU2OXC+JyJY1Lw13ibZzD8+iBXzVI7vd5eEt4Z3mX/y5yDbTa8moVeyL4rk/lm5goNkVgHixYy+QW4E132HUy1hiv8iZg9hliVs9+zRtilGVZ9yw/563Jk8VcWwvPJtcXIlD/lGdGxfHh5tBqoIJ2X3JNSSuSaII3Y0JCHOy6n3drRf9TR4MGEDAXiHeUCkcM/ah9as9zDHK26g==" };
            // Declared outside both loops and reused by each, so every iteration overwrites it
            // with the certificate currently being added.
            X509Certificate2 certificate;
            // Each pass handles one encoded string; a failure on one entry does not skip the
            // entries after it.
            foreach (string encodedRoot in rootCertificates)
            {
                // Construction sits outside the try on purpose so that certificate.Subject is
                // available for the messages in the catch; as a result, an exception from decoding
                // or parsing here is not caught by this loop and propagates out of Main.
                certificate = new X509Certificate2(Convert.FromBase64String(encodedRoot));
                // Only the Add call and its success messages are guarded, so the loop catches
                // store failures and nothing else.
                try
                {
                    // Writes the certificate into the store opened with ReadWrite above; the
                    // success lines that follow run only if this call returns without throwing.
                    rootStore.Add(certificate);
                    Console.WriteLine("Successfully Added - [" + certificate.Subject + "] .");
                    logWriter.Info("Successfully Added - [" + certificate.Subject + "] .");
                }
                catch (Exception rootException)
                {
                    // The failure is reported per certificate right away, and again in the
                    // combined summary at the end.
                    Console.WriteLine("Failed to Add - [" + certificate.Subject + "] .");
                    logWriter.Info("Failed to Add - [" + certificate.Subject + "] .");
                    // The subject is written before the message so each summary line identifies
                    // which certificate failed and why.
                    errors = errors + "\r\n" + certificate.Subject + " [" + rootException.Message + "] ";
                    // Incremented once per failed Add, so with one root and four intermediates the
                    // count ranges from 0 to 5.
                    errorCount++;
                }
            }
            // Closed before the intermediate loop, so the root store is released even though the
            // intermediate adds have not run yet.
            rootStore.Close();
            // Same pattern as the root loop, sharing errors and errorCount so the final report
            // covers both stores.
            foreach (string encodedIntermediate in intermediateCertificates)
            {
                // As in the root loop, construction is outside the try so the subject can be used
                // in the failure messages.
                certificate = new X509Certificate2(Convert.FromBase64String(encodedIntermediate));
                try
                {
                    // Adds to the CertificateAuthority store, not the Root store, so these
                    // certificates are stored as intermediates.
                    intermediateStore.Add(certificate);
                    Console.WriteLine("Successfully Added - [" + certificate.Subject + "] .");
                    logWriter.Info("Successfully Added - [" + certificate.Subject + "] .");
                }
                catch (Exception intermediateException)
                {
                    Console.WriteLine("Failed to Add - [" + certificate.Subject + "] .");
                    logWriter.Info("Failed to Add - [" + certificate.Subject + "] .");
                    // Appends to the same errors string as the root loop; entries appear in
                    // processing order, root failure first if any.
                    errors = errors + "\r\n" + certificate.Subject + " [" + intermediateException.Message + "] ";
                    errorCount++;
                }
            }
            // Closed after its loop; both stores are closed before the summary is printed.
            intermediateStore.Close();
            // Any single failure switches the outcome to the error report, even if the other four
            // adds succeeded.
            if (errorCount != 0)
            {
                Console.WriteLine("\n\n*************** Error's Occured *************** ");
                Console.WriteLine(errors);
                // The whole collected string goes to the log as one Error entry, while the
                // per-certificate failures were logged earlier as Info.
                logWriter.Error(errors);
            }
            else
            {
                // Reached only when all five adds returned without an exception; the message asks
                // the user to check the stores themselves.
                Console.WriteLine("\n\nDone ! Lookes Good - Verify that the certificate are added successfully");
                logWriter.Info("Done ! Lookes Good - Verify that the certificate are added successfully");
            }
        }
    }
}
