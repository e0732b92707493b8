/*
 * Follows a call from the patient's request to the professional's start. The store's status is 1
 * while waiting and 0 once cancelled, and the tests set status 2 and a token by hand to mark a
 * started call. CrossOpenTok.Current is shared between tests and records the started session, so
 * it serves both as the switch for permissions and as the check of what was joined.
 */
using System.Linq;
using Xamarin.Forms.OpenTok.Service;
using Xunit;

namespace Fennoza.Tests
{
    public class VideoLlamadaTests
    {
        [Fact]
        public void PatientRequestsCancelsAndJoinsACall()
        {
            using var run = new AppRun();
            run.Start();
            Assert.Contains("<button> Solicitar Llamada", run.SignIn("paciente"));

            Assert.Contains("<button> Cancelar Llamada", run.Do("tap 1"));
            Assert.Equal(1, run.Store.llamadas.Single().status);
            Assert.Contains("<button> Solicitar Llamada", run.Do("tap 1"));
            Assert.Equal(0, run.Store.llamadas.Single().status);

            run.Do("tap 1");
            // The store is edited directly to mark the call started with a known token.
            run.Store.llamadas.Last().status = 2;
            run.Store.llamadas.Last().token = "1_0_started";
            // Reopening the page through the menu makes it read the new status.
            run.Do("menu");
            Assert.Contains("<button> Unirse a la Llamada", run.Do("tap " + run.N("Solicitar llamada")));
            CrossOpenTok.Current.PermissionsGranted = false;
            // With permissions denied, joining starts no session.
            run.Do("tap 1");
            CrossOpenTok.Current.PermissionsGranted = true;
            Assert.NotEqual("1_0_started", CrossOpenTok.Current.StartedSessionId);
            run.Do("tap 1");
            Assert.Equal("1_0_started", CrossOpenTok.Current.StartedSessionId);
        }

        [Fact]
        public void SolicitarLlamadaWithTheWebServiceDownAsksToTryLater()
        {
            using var run = new AppRun();
            run.Start();
            run.SignIn("paciente");
            run.WebServiceDown();

            Assert.Contains("[ALERT] Error: Intentelo mas tarde", run.Do("tap 1"));
        }

        // The patient asks for a call and signs out; the professional signs in and opens the menu.
        static AppRun SignedInWithAWaitingCall()
        {
            // The caller owns the returned run and must dispose it.
            var run = new AppRun();
            run.Start();
            run.SignIn("paciente");
            run.Do("tap 1", "menu");
            run.Do("tap " + run.N("Cerrar Sesion"));
            run.SignIn("medico");
            run.Do("menu");
            return run;
        }

        [Fact]
        public void ProfessionalStartsAWaitingCall()
        {
            using var run = SignedInWithAWaitingCall();
            Assert.Contains("Ana Perez", run.Do("tap " + run.N("Llamadas pendientes")));

            var after = run.Do("tap " + run.N("Ana Perez"));

            var llamada = run.Store.llamadas.Single();
            Assert.Equal(2, llamada.status);
            // The token the professional's start creates begins with "1_" and is the session
            // OpenTok starts.
            Assert.StartsWith("1_", llamada.token);
            Assert.Equal(llamada.token, CrossOpenTok.Current.StartedSessionId);
            // The started call leaves the pending list.
            Assert.DoesNotContain("Ana Perez", after);
        }

        [Fact]
        public void StartingACallNoLongerWaitingIsRefused()
        {
            using var run = SignedInWithAWaitingCall();
            run.Do("tap " + run.N("Llamadas pendientes"));
            // The status changes after the list is shown, so the tapped row is stale.
            run.Store.llamadas.Single().status = 0;

            Assert.Contains("[ALERT] Error: La llamada ya no esta en espera", run.Do("tap " + run.N("Ana Perez")));
        }
    }
}
