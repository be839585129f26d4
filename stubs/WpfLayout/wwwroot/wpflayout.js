// Stand-in for the WPF-style layout library: the browser's side of its page life.
export function onBeforeUnload(callback) {
  const listener = () => callback.invokeMethodAsync('Invoke');
  window.addEventListener('beforeunload', listener);
  return { dispose: () => window.removeEventListener('beforeunload', listener) };
}
